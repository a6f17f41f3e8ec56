/*
 * Serializable per-level progress record holding unlock state, beaten flag, low score and stars.
 * worldIndex and levelIndex find the level's LevelManager through MainGameManager's worldList and
 * that world's Levels.
 */
using System;

[Serializable()]
public class LevelData
{
    public bool unlocked;
    public bool beaten;
    public int lowScore;
    public int levelStars;
    public int worldIndex;
    public int levelIndex;

    public LevelData(bool unlocked, bool beaten, int worldIndex, int levelIndex, int levelStars)
    {
        this.unlocked = unlocked;
        this.beaten = beaten;
        // lowScore starts at 9999999 and levelStars at 0, whatever levelStars is passed.
        this.lowScore = 9999999;
        this.levelStars = 0;
        this.worldIndex = worldIndex;
        this.levelIndex = levelIndex;
    }

    public WorldManager getWorld()
    {
        return MainGameManager.instance.worldList[worldIndex].GetComponent<WorldManager>();
    }

    public LevelManager getLevel()
    {
        WorldManager world = getWorld();
        return world.Levels[levelIndex].GetComponent<LevelManager>();
    }

    /// <summary>
    /// Copies all six fields into an existing object instead of replacing the caller's reference.
    /// </summary>
    public void copyInto(LevelData otherData)
    {
        otherData.unlocked = this.unlocked;
        otherData.beaten = this.beaten;
        otherData.lowScore = this.lowScore;
        otherData.levelStars = this.levelStars;
        otherData.worldIndex = this.worldIndex;
        otherData.levelIndex = this.levelIndex;
    }
}
