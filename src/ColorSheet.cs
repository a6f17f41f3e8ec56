/*
 * Holds a named color table, publishes itself as the static instance in Awake and at once paints
 * every IconColor in the scene. Other components look colors up through the instance, so they need
 * it after this Awake has run.
 */
using UnityEngine;

[System.Serializable]
public class ColorList
{
    public string name;
    public Color color;
}

public class ColorSheet : MonoBehaviour
{
    public static ColorSheet instance;

    public ColorList[] colorList;

    public void Awake()
    {
        instance = this;
        SetAllColors();
    }

    /// <summary>
    /// Linear search by name, so the first matching entry wins; an unknown name is logged and falls
    /// back to cyan.
    /// </summary>
    public Color StringToColor(string colorName)
    {
        for (int i = 0; i < colorList.Length; i++)
        {
            if (colorList[i].name == colorName)
            {
                return colorList[i].color;
            }
        }

        Debug.Log("Missing color for " + colorName);
		return Color.cyan;
    }

    public void SetAllColors()
    {
        // Only active objects present when this runs are painted; objects created later keep
        // whatever color they have.
        IconColor[] objects = GameObject.FindObjectsOfType<IconColor>();

        for (int i = 0; i < objects.Length; i++)
        {
// NOTE: This is SPECIFIC for one kind of bubble (the shielded bubble!)
            if (objects[i].gameObject.GetComponent<BubbleAttributes>() != null)
            {
                if (objects[i].gameObject.GetComponent<BubbleAttributes>().isShielded)
                {
                    objects[i].initColor = StringToColor("shielded");
                }
                else
                {
                    objects[i].initColor = StringToColor(objects[i].initColorString);
                }
                objects[i].gameObject.GetComponentInChildren<SpriteRenderer>().color = objects[i].initColor;
                continue;
            }

            // Objects without BubbleAttributes only get the sprite color; their initColor is left
            // untouched.
            objects[i].gameObject.GetComponentInChildren<SpriteRenderer>().color = StringToColor(objects[i].initColorString);
        }
    }
}
