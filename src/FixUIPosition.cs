using UnityEngine;

//this is atempt to fix UI being too high on iphone X or whatever
public class FixUIPosition : MonoBehaviour
{
    public int fixedY;
    public RectTransform rect;
    
    void Awake()
    {
        //check size against known sizes. This used to be for ios - looking for iphtone X, but now it's just for wider then 2:1 ratio

        if (Screen.width == 1125 && Screen.height == 2436 || 
            Screen.width == 2436 && Screen.height == 1125 ||
            Screen.width / Screen.height >= 2 || Screen.height / Screen.width >= 2)
        { 
            // A fixedY of 0 leaves the position unchanged.
            if (fixedY != 0)
            {
                rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, this.fixedY);
            }
        }
    }
}
