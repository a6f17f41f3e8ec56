/*
 * Serializable save data: player lives, the current world index, per-world level progress and the
 * tutorial flag, with defaults taken from MainGameManager's static settings. Most methods resolve
 * the current world by index and then the current level through that world's own
 * currentLevelIndex. Results are recorded per level, and the next level or whole worlds are
 * unlocked from star totals. Alert and animation flags are set on MainGameManager for the UI to
 * pick up.
 */
using System.Collections.Generic;

[System.Serializable]
public class GameData
{
    public int playerLives;
    public int currentWorldIndex;
    public List<WorldData> worldDataList;
    public bool tutorialFinished;

    public GameData()
    {
        tutorialFinished = MainGameManager.tutorialFinished;
        playerLives = MainGameManager.startPlayerLives;
        currentWorldIndex = MainGameManager.startWorldIndex;
        worldDataList = new List<WorldData>();
    }

    public void copyInto(GameData otherData)
    {
        otherData.playerLives = playerLives;
        otherData.currentWorldIndex = currentWorldIndex;
        otherData.tutorialFinished = tutorialFinished;

        // Only indices present in both lists are copied: with 3 worlds here and 2 in otherData,
        // world 3 is skipped and never added.
        for (int i = 0; i < worldDataList.Count; i++)
        {
            if (i < otherData.worldDataList.Count)
            {
                WorldData myWorldData = worldDataList[i];
                WorldData otherWorldData = otherData.worldDataList[i];
                myWorldData.copyInto(otherWorldData);
            }
        }
    }

    public WorldData GetCurrentWorldData()
    {
        // The list indexer throws if currentWorldIndex is outside worldDataList.
        return worldDataList[currentWorldIndex];
    }

    public LevelData GetCurrentLevelData()
    {
        return GetCurrentWorldData().levelDataList[GetCurrentLevelIndex()];
    }

    public void BeatCurrentLevel(int stars, int score)
    {
        bool makeBestAlert = false;

        // A first-time win marks the level beaten and suppresses the new-best alert, since there
        // was no earlier score to beat.
        if (!GetCurrentLevelData().beaten)
        {
            GetCurrentLevelData().beaten = true;
            makeBestAlert = true;
        }

        if (GetCurrentLevelData().levelStars < stars)
        {
            GetCurrentLevelData().levelStars = stars;
        }

        // Lower scores are better. With lowScore 12 and score 9, the record becomes 9, and the
        // alert fires if the level had been beaten before.
        if (GetCurrentLevelData().lowScore > score)
        {
            GetCurrentLevelData().lowScore = score;

            if (!makeBestAlert)
            {
                MainGameManager.instance.WaitingForNewBestScoreAlert = true;
            }

        }

    }

    public void UnlockNextLevel()
    {
        WorldData currentData = GetCurrentWorldData();

        int nextIndex = GetCurrentLevelIndex() + 1;
        List<LevelData> levelDataList = currentData.levelDataList;
        
        // Does nothing on the last level or if the next level is already unlocked, so the
        // analytics event and bounce flag fire once per level.
        if (nextIndex < levelDataList.Count)
        {
            var levelData = levelDataList[nextIndex];
            if (!levelData.unlocked)
            {
                levelData.unlocked = true;
                string analyticsLabel = "Character"+levelData.getLevel().world+"_Level"+levelData.getLevel().level;
                HyperAnalitycs.CustomEvent(analyticsLabel);
                MainGameManager.instance.waitToBounceRecentlyUnlockedLevel = true;
            }
        }
    }

    public void CheckStarTotalForUnlockedWorlds()
    {
        for (int i = 0; i < worldDataList.Count; i++)
        {
            var worldData = worldDataList[i];

            // worldList and worldDataList are matched by index. A world unlocks, along with its
            // first level, once total stars reach its threshold.
            if (!worldData.unlocked && MainGameManager.instance.worldList[i].GetComponent<WorldManager>().starsNeededToUnlockThreshold <= MainStarCount())
            {
                worldData.unlocked = true;
                worldData.levelDataList[0].unlocked = true;
                MainGameManager.instance.WaitingForNewClientAlert = true;
            }
        }
    }

    public void SelectLatestUnlockedLevel()
    {
        WorldData currentData = GetCurrentWorldData();

        int index = currentData.levelDataList.Count - 1;

        // Scans from the last level backwards. If nothing is unlocked, the index ends at -1.
        while (index >= 0 && !currentData.levelDataList[index].unlocked)
        {
            index--;
        }

        SetCurrentLevelIndex(index);
    }

    public void SelectNextLevel()
    {
        WorldData currentData = GetCurrentWorldData();
        // Advances only when a next level exists; its unlocked state is not checked.
        if(currentData.levelDataList.Count > GetCurrentLevelIndex() + 1)
        {
            SetCurrentLevelIndex(GetCurrentLevelIndex() + 1);
        }
    }

    public void SelectCurrentLevel()
    {
        WorldData currentData = GetCurrentWorldData();

        // The negative check comes first, so a -1 index is never used to read the list.
        if (GetCurrentLevelIndex() < 0 || !currentData.levelDataList[GetCurrentLevelIndex()].unlocked)
        {
            SelectLatestUnlockedLevel();
        }
    }

    public int GetCurrentLevelIndex()
    {
        WorldData currentData = GetCurrentWorldData();
        return currentData.currentLevelIndex;
    }

    public void SetCurrentLevelIndex(int newLevelIndex)
    {
        WorldData currentData = GetCurrentWorldData();
        currentData.currentLevelIndex = newLevelIndex;
    }

    public int MainStarCount()
    {
        int starCount = 0;
        foreach (WorldData worldData in worldDataList)
        {
            for (int i = 0; i < worldData.levelDataList.Count; i++)
            {
                // Stars count only for beaten levels.
                if (worldData.levelDataList[i].beaten)
                {
                    starCount += worldData.levelDataList[i].levelStars;
                }
            }
        }
        return starCount;
    }

    public string MainStarCountString()
    {
        int starCount = MainStarCount();
        string starString = string.Empty;

        // Pads to three digits: 7 gives "007", 42 gives "042", 123 stays "123".
        if (starCount < 10)
        {
            starString = "00" + starCount;
        }
        else if (starCount < 100)
        {
            starString = "0" + starCount;
        }
        else
        {
            starString = starCount + string.Empty;
        }

        return starString;
    }

}
