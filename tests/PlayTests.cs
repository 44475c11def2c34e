/*
 * Checks the chapter and scene screens reached from Play. An unlocked scene loads its level, and
 * gems unlock a chapter or are refused when too few. Help loads the help level, and Escape then
 * Yes on main quits. A chapter shows its summed high scores and lowest star count, and taps or
 * drags move between chapter panels. Each save is given as space-separated key=value pairs.
 */
using System.Linq;
using Xunit;

public class PlayTests : MenuTest
{
    [Fact]
    public void A_chosen_scene_loads_its_level()
    {
        StartMain("Unlocked_Scene_VI=1");
        Tap("Button_Play", "\"Chapter II\"", "DrawTexture - \"Chapter II\"", "DrawTexture - \"Scene 6\"");
        Assert.Contains("> LoadLevel Scene_VI", output.ToString());
        // Loading the level also marks the scene run as ended.
        Assert.True(scene.bEnded);
    }

    [Fact]
    public void Unlocking_with_gems_takes_them_and_opens_the_chapter()
    {
        StartMain("Gems=10000 HighScore_Scene_I=1200 Stars_Scene_I=2");
        Tap("Button_Play", "\"Chapter II\"", "Button Button_Unlock");
        // 10,000 gems less the 9,000 asked leave the 1,000 that is checked next, both on screen
        // and in the save.
        Assert.True(Drawn("\"Unlock it for 9,000 gems?\""));
        Tap("Button_Yes");
        Assert.True(Drawn("\"1,000\"") && !Drawn("Button Button_Unlock"));
        Assert.Contains("Gems=1000", Saved());
        Assert.Contains("Unlocked_Scene_VI=1", Saved());
    }

    [Fact]
    public void Too_few_gems_for_a_scene_open_a_dialog_and_take_nothing()
    {
        StartMain("Gems=500");
        Tap("Button_Play", "DrawTexture - \"Chapter I\"", "\"Scene 2\"", "Button Button_Unlock");
        Assert.True(Drawn("\"You do not have enough gems.\""));
        Tap("Button_OK");
        Assert.False(Drawn("Button_OK"));
        Assert.True(Drawn("\"500\"") && Drawn("Button_Unlock"));
    }

    [Fact]
    public void Help_loads_the_help_level()
    {
        StartMain();
        Tap("Button_Help");
        Assert.Contains("> LoadLevel GameHelp", output.ToString());
    }

    [Fact]
    public void Escape_on_main_asks_to_exit_and_yes_quits()
    {
        StartMain();
        Run("escape", "wait 1");
        Assert.True(Drawn("\"Do you want to exit the game?\""));
        Tap("Button_No");
        Assert.False(Drawn("Button_Yes") || output.ToString().Contains("> Quit"));
        Run("escape", "wait 1");
        Tap("Button_Yes");
        Assert.Contains("> Quit", output.ToString());
    }

    [Fact]
    public void A_chapter_shows_the_sum_of_its_scenes_high_scores_and_the_fewest_stars()
    {
        StartMain("HighScore_Scene_I=1200 HighScore_Scene_III=300 HighScore_Scene_VI=5000 "
                  + "Stars_Scene_I=3 Stars_Scene_II=2 Stars_Scene_III=3 Stars_Scene_IV=3 Stars_Scene_V=3");
        Tap("Button_Play");
        Assert.True(Drawn("\" 1,500\""));
        string[] stars = scene.lastFrame.Where(l => l.Contains("\"Star\"")).ToArray();
        Assert.Equal(new[] { false, false, true }, stars.Select(l => l.Contains("tint")));
    }

    [Fact]
    public void A_tap_on_a_side_panel_centres_it_and_a_drag_moves_by_how_far_it_goes()
    {
        StartMain();
        Tap("Button_Play");
        // a short drag that ends on chapter II's panel is no tap on it: chapter I stays
        Run("drag 1150 1050 360", "wait 1");
        Assert.True(Drawn("Label Texts \"Chapter I\""));
        // This longer drag, unlike the short one above, moves on to chapter II.
        Run("drag 900 450 360", "wait 1");
        Assert.True(Drawn("Label Texts \"Chapter II\""));
        Tap("\"Chapter III\"");
        Assert.True(Drawn("Label Texts \"Chapter III\""));
    }
}
