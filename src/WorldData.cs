/*
 * Serializable progress record for one world: unlock state, current level and a list of per-level
 * data, with worldIndex linking it to the matching entry in the manager's worldList.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class WorldData
{
    public bool unlocked;
    public int worldIndex;

    public List<LevelData> levelDataList;

    public int currentLevelIndex;

    public bool unplayed;

    public WorldData(bool unlocked, int worldIndex, bool unplayed)
    {
        this.unlocked = unlocked;
        this.worldIndex = worldIndex;

        this.levelDataList = new List<LevelData>();
        this.currentLevelIndex = 0;
        this.unplayed = unplayed;
    }

    public WorldManager getWorld()
    {
        return MainGameManager.instance.worldList[worldIndex].GetComponent<WorldManager>();
    }

    //copies this into otherData
    public void copyInto(WorldData otherData)
    {
        otherData.unlocked = this.unlocked;
        otherData.worldIndex = this.worldIndex;
        otherData.currentLevelIndex = this.currentLevelIndex;
        otherData.unplayed = this.unplayed;

        // Only indexes present in both lists are copied. With 5 levels here and 3 in otherData,
        // the first 3 are copied and the other 2 are ignored; otherData's list is never resized.
        for (int i = 0; i < levelDataList.Count; i++)
        {
            if (i < otherData.levelDataList.Count)
            {
                LevelData levelData = this.levelDataList[i];
                LevelData otherLevelData = otherData.levelDataList[i];
                levelData.copyInto(otherLevelData);
            }
        }
    }
}
