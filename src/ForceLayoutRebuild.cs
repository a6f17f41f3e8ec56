using UnityEngine;
using UnityEngine.UI;

//Used in upper left level score and world score to rebuild the layout.
//Unity is not so smart and can't just rebuild this layout on its own.
public class ForceLayoutRebuild : MonoBehaviour
{
    void Start()
    {
    }

    /// <summary>
    /// Rebuilds every frame because the text size can change at any time.
    /// </summary>
    void Update()
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
    }
}
