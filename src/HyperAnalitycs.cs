/*
 * Sends each custom analytics event once per device, remembering sent names as PlayerPrefs keys of
 * the same name.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class HyperAnalitycs : MonoBehaviour
{
    void Start()
    {
    }

    public static void CustomEvent(string customEvent)
    {
        if (PlayerPrefs.HasKey(customEvent) == false)
        {
            Analytics.CustomEvent(customEvent);

            PlayerPrefs.SetInt(customEvent, 1);
        }
    }
}
