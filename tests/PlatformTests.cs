/*
 * Plays the example as a phone, a browser and a desktop, and checks what each shows: the Cut Out
 * and Rotate buttons, the hidden Quit and the warnings, and rescaling after a screen change.
 */
using Xunit;

public class PlatformTests : Play
{
    [Fact]
    public void OnAPhoneCutOutCutsUnderTheFingerAndRotateTurnsThePiece()
    {
        Start(2, "mobile");
        Assert.Contains("| Cut Out | Rotate |", Do("click 2\ntick 30\nshow"));

        Do(Over(1, 1) + "\nclick Cut Out\ntick");
        // With the pointer over the mass but not held down, Cut Out cuts nothing, so no "." shows.
        Assert.DoesNotContain(".", MassAfterLeaving());

        Do(Over(1, 1) + "\ndown\nclick Cut Out\ntick\nup\ntick");
        Do("click Rotate\n" + Over(4, 3) + "\ndown\nclick Cut Out\ntick\nup\ntick");
        // The first cut clears columns 0–2 of rows 0–1. After Rotate, the cut at column 4, row 3
        // clears columns 4–5 of rows 2–4, two tiles wide and three high.
        Assert.Equal("...###\n...###\n####..\n####..\n####..\n######\n", MassAfterLeaving());
    }

    [Fact]
    public void InABrowserQuitIsHiddenTheWarningsShowAndAResizeRescales()
    {
        string menu = Start(1, "browser");
        Assert.DoesNotContain("Quit", menu);
        Assert.Contains("browserWarning: ", menu);
        Assert.Contains("browserWarningRed: ", menu);
        Assert.Equal(1620f, player.game.menuButtons[5].transform.position.x);

        Do("screen 1280 720\ntick");
        // After the resize to 1280 by 720, both panels scale x by two thirds, compared to four
        // decimal places.
        Assert.Equal(2f / 3f, player.game.gamePanel.transform.localScale.x, 4);
        Assert.Equal(2f / 3f, player.game.menuPanel.transform.localScale.x, 4);
    }

    [Fact]
    public void OnADesktopTheWarningsAndThePhoneButtonsAreHidden()
    {
        string menu = Start(2);
        Assert.DoesNotContain("browserWarning", menu);
        Assert.Contains("| Quit |", menu);
        string level = Do("click 2\ntick 30\nshow");
        Assert.DoesNotContain("Cut Out", level);
        Assert.DoesNotContain("Rotate", level);
    }
}
