/*
 * Keeps game settings and progress counters as static fields, and on the first launch writes
 * default values for them to PlayerPrefs. The static fields take only their own initial values
 * here, since this code never loads them from PlayerPrefs.
 */
using UnityEngine;

public class GameManeger : MonoBehaviour
{
    public static int Level = 1;


    public static int currentLevel = 1;

    public static int LevelChallenger = 1;

    public static int currentLevelChallenger = 1;

    public static int music = 1;

    public static int volume = 1;

    public static int isFirstGame = 0;

    public static int countHint = 0;

    public static int numUseFreeHint = 0;


    private void Awake()
    {
        // GetInt returns 0 for a missing key, so a new install enters this block. Once the flag is
        // saved as 1, later launches skip it and keep the stored progress.
        if (PlayerPrefs.GetInt("isFirstGame") != 1)
        {
            PlayerPrefs.SetInt("isFirstGame", 1);
            PlayerPrefs.SetInt("music", 1);
            PlayerPrefs.SetInt("volume", 1);
            PlayerPrefs.SetInt("Level", 1);
            PlayerPrefs.SetInt("currentLevel", 1);
            PlayerPrefs.SetInt("LevelChallenger", 1);
            PlayerPrefs.SetInt("currentLevelChallenger", 1);
            PlayerPrefs.SetInt("countHint", 0);
            PlayerPrefs.SetInt("numUseFreeHint", 0);
            // These reset and tip keys have no matching static field but still get zero defaults.
            PlayerPrefs.SetInt("resetChallenge", 0);
            PlayerPrefs.SetInt("resetPlay", 0);
            PlayerPrefs.SetInt("numTipsAgain", 0);
            PlayerPrefs.SetInt("numTipsMix", 0);
            PlayerPrefs.SetInt("numTipsSlide", 0);
            PlayerPrefs.SetInt("numTipsJump", 0);
        }
    }
}
