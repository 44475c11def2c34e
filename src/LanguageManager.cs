/*
 * Maps each eStrings id to its English text. Ids below Chapter_I index a fixed array in enum
 * order. Chapter and scene ids are built from their offset within their block, either as a roman
 * numeral or as a number counted from 1. Numbers are formatted with a fixed en-US culture.
 */
using System.Globalization;

public class LanguageManager
{
    ///<summary>
    ///	LanguageManager: the game's texts, in English.
    ///</summary>
    public enum eStrings
    {
        /// <summary>
        /// The values before Chapter_I (43 in all) must keep the same order and count as the texts
        /// array, since GetString indexes that array by the enum's integer value.
        /// </summary>
        Loading, Leaderboards, Achievements, Store, Play, Spells, Settings, GameHelp, MoreGames,
        HighScore, Select, BuyToUnlockChapter, BuyToUnlockScene, Purchased, FreeGems, OK, Yes, No,
        // The dialogs' texts, in MenuManager.eDialog's order
        YouAreOffline, NoVideosAvailable, NotEnoughGems, ExitGame, UnlockWithGems,
        Product_I, Product_II, Product_III, Product_IV, Product_V,
        Product_VI, Product_VII, Product_VIII, Product_IX, Product_X,
        ProductDescription_I, ProductDescription_II, ProductDescription_III, ProductDescription_IV, ProductDescription_V,
        ProductDescription_VI, ProductDescription_VII, ProductDescription_VIII, ProductDescription_IX, ProductDescription_X,
        Chapter_I, Chapter_II, Chapter_III, Chapter_IV, Chapter_V,
        ChapterName_I, ChapterName_II, ChapterName_III, ChapterName_IV, ChapterName_V,
        Scene_I, Scene_II, Scene_III, Scene_IV, Scene_V, Scene_VI, Scene_VII, Scene_VIII, Scene_IX, Scene_X,
        Scene_XI, Scene_XII, Scene_XIII, Scene_XIV, Scene_XV, Scene_XVI, Scene_XVII, Scene_XVIII, Scene_XIX, Scene_XX,
        Scene_XXI, Scene_XXII, Scene_XXIII, Scene_XXIV, Scene_XXV,
        SceneName_I, SceneName_II, SceneName_III, SceneName_IV, SceneName_V, SceneName_VI, SceneName_VII, SceneName_VIII, SceneName_IX, SceneName_X,
        SceneName_XI, SceneName_XII, SceneName_XIII, SceneName_XIV, SceneName_XV, SceneName_XVI, SceneName_XVII, SceneName_XVIII, SceneName_XIX, SceneName_XX,
        SceneName_XXI, SceneName_XXII, SceneName_XXIII, SceneName_XXIV, SceneName_XXV
    };

    // The texts up to the chapters', in eStrings' order
    private static readonly string[] texts =
    {
        "Loading...", "Leaderboards", "Achievements", "Store", "Play", "Spells", "Settings", "Help", "More Games",
        "High Score", "Select", "Buy to unlock the chapter", "Buy to unlock the scene", "Purchased", "{0} free gems", "OK", "Yes", "No",
        "You are offline. Connect to the internet and try again.",
        "There are no videos available now. Try again later.",
        "You do not have enough gems.",
        "Do you want to exit the game?",
        "Unlock it for {0} gems?",
        "No Ads", "Gems Doubler", "Bag of Gems", "Chest of Gems", "Treasure of Gems",
        "Chapter II", "Chapter III", "Chapter IV", "Chapter V", "Unlock All",
        "Removes the ads.", "Doubles the gems that you win.", "{0} gems.", "{0} gems.", "{0} gems.",
        "Unlocks chapter II.", "Unlocks chapter III.", "Unlocks chapter IV.", "Unlocks chapter V.", "Unlocks every chapter and scene."
    };

    /// <summary>
    /// The checks run from the last block down because the enum values increase, so each test
    /// catches only its own block. Testing Chapter_I first would also catch every scene id.
    /// </summary>
    public static string GetString(eStrings id)
    {
        // Chapters and scenes: their number; their names are plain placeholders for now
        if (id >= eStrings.SceneName_I)
        {
            // For example, SceneName_III gives 2 + 1 = 3, so the result is "Scene 3".
            return "Scene " + (id - eStrings.SceneName_I + 1);
        }
        if (id >= eStrings.Scene_I)
        {
            // For example, Scene_IV gives Roman(3), which gives "IV", so the result is "Scene IV".
            return "Scene " + Roman(id - eStrings.Scene_I);
        }
        if (id >= eStrings.ChapterName_I)
        {
            return "Chapter " + (id - eStrings.ChapterName_I + 1);
        }
        if (id >= eStrings.Chapter_I)
        {
            // Chapter numerals reuse the scene names, so Chapter_II gives Roman(1), which gives
            // "II"; this works for any offset below 25.
            return "Chapter " + Roman(id - eStrings.Chapter_I);
        }
        // Only ids below Chapter_I reach this line.
        return texts[(int)id];
    }

    public static CultureInfo GetCurrentCultureInfo()
    {
        // DrawDialog formats prices with "N0" in this culture, so a price of 1500 shows as
        // "1,500".
        return CultureInfo.GetCultureInfo("en-US");
    }

    /// <summary>
    /// The name of scene n is "Scene_" followed by a numeral, so cutting that prefix leaves the
    /// numeral; n must name a scene in eScene.
    /// </summary>
    private static string Roman(int n)
    {
        // Number n + 1 in roman numerals, as the scenes' names in SceneData have it
        return GameManager.GetSceneLoadName(n).Substring("Scene_".Length);
    }
}
