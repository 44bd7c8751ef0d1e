/*
 * Animates the main menu's Play button, logo and Rate Us button into place at startup and handles
 * the button callbacks. Escape slides in a quit dialog, and while it is open Play and Rate Us do
 * nothing until No closes it.
 */
using UnityEngine;

public class MainMenuEfftecs : MonoBehaviour
{
    bool btnPress;

    void Start()
    {
        if(GameManager.Instance.firstTime)
        {
            // Interstitial setup runs only when GameManager's firstTime flag is set.
            TsAdsManager.InitializeAdmobInterstitial();
        }
        AudioListener.pause = false;
        iTween.MoveTo(GameObject.Find("Play"), iTween.Hash("x", -2.2f, "y", -1.1f, "time", 1.0f, "delay", 0.6f, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(GameObject.Find("logo"), iTween.Hash("x", 1f, "y", 1f, "z", 1f, "time", 1.0f, "delay", 1.2f, "easetype", iTween.EaseType.easeOutBack));
        // When RateUs arrives, iTween calls ScaleRateUs on this object to start its looping pulse.
        iTween.MoveTo(GameObject.Find("RateUs"), iTween.Hash("x", -2.07f, "y", -1.8f, "time", 1.0f, "delay", 1.2f, "easetype", iTween.EaseType.easeOutBack,"oncomplete","ScaleRateUs","oncompletetarget",this.gameObject));
    }
    void ScaleRateUs()
    { 
        GameObject.Find("RateUs").AddComponent<ScaleBtnEffect>();
    }
    void Update()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        // GetKey is true on every frame the key is held, so the dialog tween is restarted each of
        // those frames.
        if (Input.GetKey(KeyCode.Escape))        {
            iTween.MoveTo(GameObject.Find("Dialog"), iTween.Hash("x",0f, "time", 2f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack));
            btnPress = true;
        }
    }
    void btnPlay()
    {
        if (!btnPress)
        {
            Application.LoadLevel("1_Levels");
        }
    }
    void btnRateUs()
    {
        if (!btnPress)
        {
            TsAdsManager.RateUs();
        }
    }
    void btnYes()
    {
        Application.Quit();
    }
    void btnNo()
    {
        btnPress = false;
		iTween.MoveTo (GameObject.Find ("Dialog"), iTween.Hash ("x", -10f, "time", 2f, "delay", 0.3f, "easetype", iTween.EaseType.easeInBack));
    }
}
