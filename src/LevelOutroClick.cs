using UnityEngine;

// this just passes the click into the level manager
public class LevelOutroClick : MonoBehaviour
{
    public void Click()
    {
        // The first click starts the outro and the second removes it; later clicks do nothing.
        MainGameManager.instance.LevelOutroState++;

        switch (MainGameManager.instance.LevelOutroState)
        {
            case 1:
                MainGameManager.instance.LevelOutroStart();
                break;
            case 2:
                MainGameManager.instance.LevelOutroKill();
                break;
        }
    }
}
