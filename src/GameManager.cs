using UnityEngine;

public class GameManager
{
    ///<summary>
    ///	GameManager: the game's constants, settings and shared state.
    ///</summary>
    public const int maxChapters = 5;
    public const int maxScenes = 25;

    public static GameSettings settings = new GameSettings();

    // Billing key handed to purchases: a placeholder, the real one is the store account's.
    public static string sSecretKey = "BILLING_KEY_PLACEHOLDER";

    // Set each frame by the Escape key (Android's back key).
    public static bool bInputEscapePressed;

    public static bool isPC
    {
        get { return Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor; }
    }

    // The chapter and the flat scene last played, saved by the levels.
    public static int openingChapterPlay
    {
        get { return PlayerPrefs.GetInt("OpeningChapterPlay"); }
    }

    public static int openingScenePlay
    {
        get { return PlayerPrefs.GetInt("OpeningScenePlay"); }
    }

    public static float TimePassed(float time)
    {
        return Time.time - time;
    }

    public static float RealtimePassed(float time)
    {
        return Time.realtimeSinceStartup - time;
    }

    public static string GetSceneLoadName(int nScene)
    {
        return ((SceneData.eScene)nScene).ToString();
    }
}
