/*
 * A single shared object holding game-wide counters and flags. The private constructor forces
 * access through Instance, which creates the object on first read and reuses it afterwards.
 */
using UnityEngine;

public class GameManager
{
    static GameManager instance = null;

    public int point;
    public int characterID;
    public int ToolCounter;
    public int RateUsCounter;
    public bool Cotton;
    public bool showAd;
    public bool IsHome = false;


    GameManager()
    {

    }

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();


            }
            return instance;
        }
    }
}
