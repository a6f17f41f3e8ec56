/*
 * Describes one world character and its levels. Awake refreshes the language, subscribes InitTexts
 * to language changes and runs it once, so each level's LevelManager gets its texts again whenever
 * the language switches. worldIndex ties the component to its WorldData entry in the saved game
 * data.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

//This class is the main class for each World Character
//It stores common attributes for the world character
//It stores the levels it can access.

public class WorldManager : MonoBehaviour
{
    public string characterName;
    public float speakSpeed;
    public float speakPitch;
    public string voiceType;
    public bool unlocked;
    public int starsNeededToUnlockThreshold = 0;
    public int worldIndex;

    public bool unplayed = true;

    public List<GameObject> Levels;

    public static SystemLanguage CurrentLenguage;

    private void Awake()
    {
        LocalizeText.UpdateLanguageStatic();
        Settings.LanguageChanged += this.InitTexts;
        this.InitTexts();
    }

    public void InitTexts()
    {
        // Every entry in Levels needs a LevelManager component, and each level receives its own
        // object name.
        for (int i = 0, c = Levels.Count; i < c; i++)
        {
            Levels[i].GetComponent<LevelManager>().InitTexts(Levels[i].name);
        }
    }

    public WorldData GetWorldData()
    {
        // worldIndex must be a valid index into worldDataList.
        return MainGameManager.instance.gameData.worldDataList[worldIndex];
    }

    public string GetWorldName()
    {
        // Maps the inspector character name to a localized row. Matching is exact and
        // case-sensitive, two spellings share the last row, and any other name returns an empty
        // string.
        switch (this.characterName)
        {
            case "Socky":
                return LocalizeText.GetTextOnRow(Google2u.Characters.rowIds.character_00);
            case "Mr. Muffers":
                return LocalizeText.GetTextOnRow(Google2u.Characters.rowIds.character_01);
            case "Miss Sheepy":
                return LocalizeText.GetTextOnRow(Google2u.Characters.rowIds.character_02);
            case "E. Toasty":
                return LocalizeText.GetTextOnRow(Google2u.Characters.rowIds.character_03);
            case "Cactus Joan":
                return LocalizeText.GetTextOnRow(Google2u.Characters.rowIds.character_04);
            case "Pop":
                return LocalizeText.GetTextOnRow(Google2u.Characters.rowIds.character_05);
            case "Ronk":
                return LocalizeText.GetTextOnRow(Google2u.Characters.rowIds.character_06);
            case "Sampson":
                return LocalizeText.GetTextOnRow(Google2u.Characters.rowIds.character_07);
            case "Dimbo":
                return LocalizeText.GetTextOnRow(Google2u.Characters.rowIds.character_08);
            case "DR.MEEP":
            case "Dr.Meep":
                return LocalizeText.GetTextOnRow(Google2u.Characters.rowIds.character_09);
        }

        return string.Empty;
    }
}
