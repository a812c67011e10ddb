/*
 * Fills in the lose popup when the player runs out of lives. SetupShowLose marks the level
 * finished, plays a sound, sets the score label to a fixed decoded text, records the high score,
 * starts a coroutine by decoded name and requests an ad. GetScore counts the score label up to the
 * final score and then sets Time.timeScale to 0. Retry and back both restore the time scale to 1
 * before loading a scene.
 */
using UnityEngine;
using System.Collections;

public class PopupGameLose : MonoBehaviour
{
    public UILabel lScore;
    public UILabel lHighScore;
    public GameObject btnBonus;
    void Start()
    {
    }
    public void SetupShowLose()
    {
        btnBonus.SetActive(false);
        // Setting this flag makes PlayerController ignore further enemy bullets and enemy
        // contacts.
        MainScene.Instance.isFinishLevel = true;
        TCore.SoundManager.SoundGameLose();
        lScore.text = EncryptManager.getInstance().decode("ETQVITJsYmc=");
        SetHighScore();
        // Starts a coroutine by its decoded name.
        StartCoroutine(EncryptManager.getInstance().decode("ESMbISMfLSIUNw=="));
        SocialManager.Instance.RequestUnityAds();
    }
    IEnumerator ShowBigBanner()
    {
        yield return new WaitForSeconds(2.6f);
    }
    IEnumerator StartSound()
    {
        yield return new WaitForSeconds(1.1f);
        TCore.SoundManager.SoundGameLose();
    }
    /// <summary>
    /// The label shows the stored score before any update, so a new record is not shown here. The
    /// end of GetScore re-reads the stored value.
    /// </summary>
    public void SetHighScore()
    {
        lHighScore.text = EncryptManager.getInstance().decode("Cj4dOwQvLSUfc3c=") + CacheGame.GetHighScore(CacheGame.GetCurrentLevel());
        // Saved only when strictly higher; a tie leaves the stored value unchanged.
        if (CacheGame.GetHighScore(CacheGame.GetCurrentLevel()) < MainScene.Instance.numScore)
        {
            CacheGame.SetHighScore(CacheGame.GetCurrentLevel(), MainScene.Instance.numScore);
        }
    }
    /// <summary>
    /// Every 0.01 s the counter grows by 80 while more than 150 remain, by 26 while more than 50
    /// remain, otherwise by 1. Example with 300: 80, 160, 186, 212, 238, 264, then +1 per step. A
    /// score of 0 overshoots to 1 and is clamped back, on the label too.
    /// </summary>
    IEnumerator GetScore()
    {
        int numScoreStart = 0;
        TCore.SoundManager.SoundScore();
        while (true)
        {
            yield return new WaitForSeconds(0.01f);
            if (MainScene.Instance.numScore - numScoreStart > 150)
            {
                numScoreStart += 80;
            }
            else if (MainScene.Instance.numScore - numScoreStart > 50)
            {
                numScoreStart += 26;
            }
            else if (MainScene.Instance.numScore - numScoreStart > 20)
            {
                numScoreStart += 1;
            }
            else
            {
                numScoreStart += 1;
            }
            lScore.text = EncryptManager.getInstance().decode("ETQVITJsYg==") + numScoreStart;
            if (numScoreStart >= MainScene.Instance.numScore)
            {
                numScoreStart = MainScene.Instance.numScore;
                lScore.text = EncryptManager.getInstance().decode("ETQVITJsYg==") + numScoreStart;
                // Stops scaled time, which also halts WaitForSeconds coroutines. ButtonRetry and
                // BackListLevel set it back to 1.
                Time.timeScale = 0.0f;

                break;
            }
        }
        lHighScore.text = EncryptManager.getInstance().decode("Cj4dOwQvLSUfc3c=") + CacheGame.GetHighScore(CacheGame.GetCurrentLevel());
    }
    public void OnFinishPopup()
    {
        // Starts a coroutine by its decoded name.
        StartCoroutine(EncryptManager.getInstance().decode("BTIOADQjMDI="));
    }
    public void ButtonRetry()
    {
        Time.timeScale = 1.0f;
        // Lives are reset to 3 before the scene reloads.
        CacheGame.SetNumberLifePlayer(3);

        ShowAdmob.Instance.ShowBigBanner();
        Application.LoadLevel(EncryptManager.getInstance().decode("DzYTPQ=="));
    }
    public void BackListLevel()
    {
        Time.timeScale = 1.0f;
        ShowAdmob.Instance.ShowBigBanner();
        Application.LoadLevel(EncryptManager.getInstance().decode("ETIWNjQ4DjIMNjs="));
    }
    public void RequestUnityAds()
    {
        SocialManager.Instance.ShowUnityAds();
    }
}
