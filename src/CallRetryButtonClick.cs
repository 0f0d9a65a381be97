/*
 * Pauses and resumes the game from a retry button, using Time.timeScale as the state: when
 * running, it blocks taps, signals the countdown, shows the retry canvas and freezes time; when
 * frozen, it reverses those steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class CallRetryButtonClick : MonoBehaviour
{
    public void DisableButton()
    {
        //本⑨がボタンを触れなくします
        gameObject.GetComponent<Button>().enabled = false;
    }

    public void CallRetryClick()
    {
        //ゲームが動いてるときにこっちを使いたい
        if (Time.timeScale != 0)
        {
            //まさに停止する1f前にこれを呼びたい。リトライをしそびれないように
            GameObject.Find("GameController(Clone)").SendMessage("DisableTap");
            GameObject.Find("CountDownCanvas(Clone)").SendMessage("Retry");

            //リトライボタンを押したら、画面を表示するようにして、ゲームを止める
            GameObject.Find("RetryCanvas(Clone)").GetComponent<Canvas>().enabled = true;
            // Frozen last, so both SendMessage handlers have already run at normal speed.
            Time.timeScale = 0;
        }
        else      //動いていないときは、こっちを押す
        {
            GameObject.Find("GameController(Clone)").SendMessage("EnableTap");

            //再開するときは、画面を非表示
            GameObject.Find("RetryCanvas(Clone)").GetComponent<Canvas>().enabled = false;
            Time.timeScale = 1;
        }
    }
}
