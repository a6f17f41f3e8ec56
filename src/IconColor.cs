using UnityEngine;

public class IconColor : MonoBehaviour
{
    public string initColorString;
    /// <summary>
    /// Only set for objects that also have BubbleAttributes.
    /// </summary>
    public Color initColor; //Filled in by ColorSheet.cs
}
