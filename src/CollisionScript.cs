using UnityEngine;
using System.Collections;

public class CollisionScript : MonoBehaviour
{
    bool onetime;
    void Start()
    {
        onetime = false;
    }
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "gameover" && GameManager.Instance.gameover == false)
        {
            GameManager.Instance.gameover = true;
            // A game already over ignores further contacts. gameover is always set, but the panel
            // and ad appear only if neither a win nor the timer already ended the round.
            if ((GameManager.Instance.win == false)&& GameManager.Instance.timeover == false)
            {
                GameObject.Find("TimerBg").GetComponent<GamePlayScript>().ColorChangeToZero();
                iTween.MoveTo(GameObject.Find("GameOver"), iTween.Hash("x", 0f, "y", 0f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "showUnityAd", "oncompletetarget", gameObject));
            }
            StartCoroutine(TimeZero());
        }
    }
    IEnumerator TimeZero()
    {
        // WaitForSeconds runs on scaled time, so the 1 s panel tween finishes before the game
        // freezes.
        yield return new WaitForSeconds(2.75F);
        Time.timeScale = 0;
    }
    void showUnityAd()
    {
        TsAdsManager.ShowUnityAd();
    }
}
