/*
 * Fades a sprite back and forth between two named sheet colors, falling back to blue and red when
 * a name is empty. It needs ColorSheet.instance to be set before Start.
 */
using UnityEngine;

public class PingPongColor : MonoBehaviour
{
    public string color1;
    public string color2;

    Color c1, c2;

    public float speed;

    void Start()
    {
        if (color1 != string.Empty)
        {
            c1 = ColorSheet.instance.StringToColor(color1);
        }
        else
        {
            c1 = Color.blue;
        }

        if (color2 != string.Empty)
        {
            c2 = ColorSheet.instance.StringToColor(color2);
        }
        else
        {
            c2 = Color.red;
        }
    }

    void Update()
    {
        // t runs from 0 to 1 and back; speed 0.5 at time 3 gives 1.5, which PingPong folds to 0.5.
        float t = Mathf.PingPong(Time.time * speed, 1.0f);

        // Keeps the sprite's current alpha, so fades applied elsewhere are not overwritten.
        c1 = new Color(c1.r, c1.g, c1.b, GetComponent<SpriteRenderer>().color.a);
        c2 = new Color(c2.r, c2.g, c2.b, GetComponent<SpriteRenderer>().color.a);
        Color c1b = Color.Lerp(c1, c2, t);

        GetComponent<SpriteRenderer>().color = c1b;
    }
}
