/*
 * Holds game-wide flags and counters in one lazily created shared object that scripts read and
 * write directly.
 */
using UnityEngine;

public class GameManager
{
    private static GameManager instance;
    public bool gameover;
    public bool timeover;
    public bool win;
    public  int Counter;
    public float filling;
    public float health;
    public int barCount;
    public bool activeParking,arrowFollow,FadeProcess;
    public int challanCounter;
    public int vehicleHandling;
    public bool steerSelction;
    public bool b_ExitDialogEnable;
    public bool firstTime;
    private GameManager(){}
    public static GameManager Instance
    {
        get
        {
            // The private constructor makes this getter the only way to create it, so all callers
            // share one instance.
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }
}
