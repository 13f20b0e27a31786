/*
 * Checks the menu's unlocked levels and music, and that cutting a piece clears its tiles, raises
 * the percentage and unlocks the next level once level 2 is cut through.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void StartShowsTheMenuWithTheUnlockedLevelsAndMusic()
    {
        string menu = Start();
        Assert.StartsWith("panels: menuPanel\n", menu);
        Assert.Contains("| 1 |", menu);
        Assert.DoesNotContain("| 2 |", menu);
        Assert.Contains("music: playing", menu);

        // Start with more than one level writes the pref before the new run, so the menu lists
        // levels 1 to 5 and stops there.
        menu = Start(5);
        Assert.Contains("| 5 |", menu);
        Assert.DoesNotContain("| 6 |", menu);
    }

    [Fact]
    public void CuttingAPieceCutsItsTilesAndCountsIt()
    {
        Start(2);
        Do("click 2\ntick 30");
        Cut(1, 1);
        Assert.Equal("...###\n...###\n######\n######\n######\n######\n", MassAfterLeaving());
        string shown = Do("show");
        Assert.Contains("> 2 Plastic Brick", shown);
        // The piece takes 6 of the 36 tiles, about 16.7%, shown as 17%.
        Assert.Contains("percentageText: 17%", shown);
    }

    [Fact]
    public void CuttingTheLastTilesCompletesTheLevelAndUnlocksTheNext()
    {
        Start(2);
        string shown = SolveLevelTwo();
        Assert.StartsWith("panels: gamePanel, levelCompletedPanel\n", shown);
        Assert.Contains("percentageText: 100%", shown);
        // The unlock is read back from the prefs file, which sits on the temporary path Play gave
        // this test.
        Assert.Contains("levelsUnlocked=3", File.ReadAllText(PlayerPrefs.path));
        Assert.Contains("| 3 |", Do("click Menu\ntick 30\nshow"));
    }
}
