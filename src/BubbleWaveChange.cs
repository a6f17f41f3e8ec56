/*
 * Holds inspector-set settings for a bubble wave change: starting wave, optional repeat step, how
 * its prefabs combine with existing waves, plus sound and message.
 */
using System.Collections.Generic;
using UnityEngine;

public class BubbleWaveChange : MonoBehaviour
{
    public enum CombineMode
    {
        Add,
        ReplaceWaveList,
        ReplaceSingleWave,
        Remove
    }

    [SerializeField]
    public int starting_wave;

    public bool repeating;

    public int wave_increment;

    public CombineMode WaveListCombineMode;

    public bool isNotRandom;

    public string customWaveSound;

    public string waveMessage;

    public List<GameObject> BubblePrefabs;

}
