/*
 * Walks the menu from launch. For the first 5 seconds only the logo and loading text show, and by
 * 11 seconds the main screen with all its buttons is up. Play, Spells, Settings and Store each
 * replace that screen, and Escape or Back returns to it.
 */
using Xunit;

public class MainTests : MenuTest
{
    [Fact]
    public void Opens_on_main_after_the_intro_and_moves_between_its_screens()
    {
        Start();
        Run("wait 5");
        Assert.True(Drawn("\"Logo\"") && Drawn("\"Loading...\""));
        Assert.False(Drawn("Button_Play"));
        // Five seconds plus these six make the 11 that StartMain waits.
        Run("wait 6");
        foreach (string button in new[] { "Leaderboards", "Achievements", "Store", "Play", "Spells", "Settings", "Help", "More Games", "Button_Heyzap", "Button_ZalriVoLogo" })
        {
            Assert.True(Drawn(button), button);
        }

        Tap("Button_Play");
        Assert.True(Drawn("DrawTexture - \"Chapter I\""));
        Run("escape", "wait 1");
        Assert.True(Drawn("Button_Play"));

        Tap("Button_Spells");
        Assert.True(Drawn("Label Texts \"Spells\"") && !Drawn("Button_Play"));
        Tap("Button_Back");
        Tap("Button_Settings");
        Assert.True(Drawn("Label Texts \"Settings\""));
        Run("escape", "wait 1");
        Tap("\"Store\"");
        Assert.True(Drawn("\"Product 1\"") && !Drawn("Button_Play"));
        Tap("Button_Back");
        Assert.True(Drawn("Button_Play"));
    }
}
