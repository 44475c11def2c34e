using UnityEngine;

public class PlayerStats
{
    ///<summary>
    ///	PlayerStats: the player's progress, kept in PlayerPrefs and saved at once: the gems, and for each
    ///	flat scene whether it is unlocked, its high score and its stars (0 to 3).
    ///</summary>
    public const int scenesPerChapter = GameManager.maxScenes / GameManager.maxChapters;

    public int GetGems()
    {
        return PlayerPrefs.GetInt("Gems");
    }

    public void AddGems(int nGems)
    {
        ///<summary>
        ///	AddGems: gives gems, or spends them when nGems is negative.
        ///</summary>
        PlayerPrefs.SetInt("Gems", GetGems() + nGems);
        PlayerPrefs.Save();
    }

    public bool GetUnlockedScene(int nScene)
    {
        // The first scene is always open
        return nScene == (int)SceneData.eScene.Scene_I || PlayerPrefs.GetInt(Key("Unlocked", nScene)) == 1;
    }

    public void UnlockScene(int nScene)
    {
        PlayerPrefs.SetInt(Key("Unlocked", nScene), 1);
        PlayerPrefs.Save();
    }

    public int GetHighScoreScene(int nScene)
    {
        return PlayerPrefs.GetInt(Key("HighScore", nScene));
    }

    public int GetStarsScene(int nScene)
    {
        return PlayerPrefs.GetInt(Key("Stars", nScene));
    }

    public int GetHighScoreChapter(int nChapter)
    {
        ///<summary>
        ///	GetHighScoreChapter: the sum of its scenes' high scores.
        ///</summary>
        int score = 0;

        for (int i = nChapter * scenesPerChapter; i < (nChapter + 1) * scenesPerChapter; i++)
        {
            score += GetHighScoreScene(i);
        }
        return score;
    }

    public int GetStarsChapter(int nChapter)
    {
        ///<summary>
        ///	GetStarsChapter: the fewest of its scenes' stars.
        ///</summary>
        int stars = 3;

        for (int i = nChapter * scenesPerChapter; i < (nChapter + 1) * scenesPerChapter; i++)
        {
            int sceneStars = GetStarsScene(i);

            if (sceneStars < stars)
            {
                stars = sceneStars;
            }
        }
        return stars;
    }

    private static string Key(string sStat, int nScene)
    {
        return sStat + "_" + GameManager.GetSceneLoadName(nScene);
    }
}
