/*
 * Voices a letter by playing a two-letter syllable clip in the current character's voice, and sets
 * that character's animation. Each call pairs the letter with the next one. A listed pair plays
 * its own clip, and any other pair plays a random listed one. In both cases the following call is
 * swallowed, because its letter was already voiced. Until the tutorial is finished the character
 * is the Socky object, and after that it is the current world. Both arguments must be non-null
 * strings.
 */
using System;
using DarkTonic.MasterAudio;
using UnityEngine;

public class Speaker : MonoBehaviour
{
    public AudioClip[] letters;

    private bool skipNextSound = false;

    /// <summary>
    /// Letters found here make the character play emote instead of idle.
    /// </summary>
    private string[] vowels = {
"a",
"e",
"i",
"o",
"u",
    };

    /// <summary>
    /// Lists the same 33 pairs that the switch below matches. Unmatched pairs draw a random entry
    /// from here, so the two lists together decide which clips can play.
    /// </summary>
    private string[] combos = {
"oo",
"na",
"ch",
"my",
"ba",
"ki",
"ga",
"ca",
"li",
"bi",
"re",
"ke",
"do",
"ar",
"in",
"ha",
"pi",
"ne",
"he",
"be",
"ka",
"oh",
"wh",
"me",
"co",
"ce",
"ow",
"ya",
"to",
"cu",
"or",
"tr",
"it"
};


    public void Speak(string letter, string nextLetter)
    {
        letter = letter.ToLower();
        nextLetter = nextLetter.ToLower();

        // Set by the previous call after it played a pair clip that already covered this letter.
        // The skip also leaves the animation unchanged.
        if (skipNextSound)
        {
            skipNextSound = false;
            return;

        }



        WorldManager voiceWorldManager;
        Animator characterAnimator;

        if (!MainGameManager.instance.gameData.tutorialFinished)
        {
            // In both cases the animator sits on the first child's first child, and the
            // WorldManager supplies voiceType and speakPitch.
            characterAnimator = MainGameManager.instance.Socky.transform.GetChild(0).GetChild(0).GetComponent<Animator>();
            voiceWorldManager = MainGameManager.instance.Socky.GetComponent<WorldManager>();

        }
        else
        {
            characterAnimator = MainGameManager.instance.GetCurrentWorld().transform.GetChild(0).GetChild(0).GetComponent<Animator>();
            voiceWorldManager = MainGameManager.instance.GetCurrentWorld().GetComponent<WorldManager>();
        }

        // letter must hold at least one character, because indexing [0] throws on an empty string.
        int clipIndex = letter.ToUpper().ToCharArray()[0] - 65;


        if (Array.IndexOf(vowels, letter.ToLower()) != -1)
        {
            characterAnimator.Play("emote");
        }
        else
        {
            characterAnimator.Play("idle");
        }

        // Example: Speak("H", "e") gives "he", a listed case, so he_ plus voiceType plays and the
        // call for e is skipped. Speak("x", "z") gives "xz", so the default branch picks a random
        // combo such as "ka".
        string chosenClip = letter + nextLetter;

        bool foundCombo = false;

        switch (chosenClip)
        {
            case "oo":
                foundCombo = true;
                break;
            case "na":
                foundCombo = true;
                break;
            case "ch":
                foundCombo = true;
                break;
            case "my":
                foundCombo = true;
                break;
            case "ba":
                foundCombo = true;
                break;
            case "ki":
                foundCombo = true;
                break;
            case "ga":
                foundCombo = true;
                break;
            case "ca":
                foundCombo = true;
                break;
            case "li":
                foundCombo = true;
                break;
            case "bi":
                foundCombo = true;
                break;
            case "re":
                foundCombo = true;
                break;
            case "ke":
                foundCombo = true;
                break;
            case "do":
                foundCombo = true;
                break;
            case "ar":
                foundCombo = true;
                break;
            case "in":
                foundCombo = true;
                break;
            case "ha":
                foundCombo = true;
                break;
            case "pi":
                foundCombo = true;
                break;
            case "ne":
                foundCombo = true;
                break;
            case "he":
                foundCombo = true;
                break;
            case "be":
                foundCombo = true;
                break;
            case "ka":
                foundCombo = true;
                break;
            case "oh":
                foundCombo = true;
                break;
            case "wh":
                foundCombo = true;
                break;
            case "me":
                foundCombo = true;
                break;
            case "co":
                foundCombo = true;
                break;
            case "ce":
                foundCombo = true;
                break;
            case "ow":
                foundCombo = true;
                break;
            case "ya":
                foundCombo = true;
                break;
            case "to":
                foundCombo = true;
                break;
            case "cu":
                foundCombo = true;
                break;
            case "or":
                foundCombo = true;
                break;
            case "tr":
                foundCombo = true;
                break;
            case "it":
                foundCombo = true;
                break;
            default:
                // Random.Range with int bounds excludes the upper bound, so any index from 0 to
                // combos.Length-1 can come up. The emote here replaces the idle set above.
                chosenClip = combos[UnityEngine.Random.Range(0, combos.Length)];
                foundCombo = true;
                characterAnimator.Play("emote");

                break;
        }

        string soundName = string.Empty;

        if (foundCombo)
        {
            soundName = chosenClip + "_" + voiceWorldManager.voiceType;
            skipNextSound = true;
        }
        else
        {
            soundName = letter.ToLower() + "_" + voiceWorldManager.voiceType;
        }

        // The pitch comes from the world's speakPitch and is set only when Play returned an
        // object.
        AudioObject au = AudioController.Play(soundName);
        if (au)
        {
            au.pitch = voiceWorldManager.speakPitch;
        }

    }

}
