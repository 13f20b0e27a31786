/*
 * Plays the game headless through Player's command set and checks what Show prints and the state
 * of the script's objects. Each test starts a fresh game with Start, given a number and sometimes
 * a screen size. The assertions tie that number to which levels and menu entries are open. The
 * tests send commands separated by newlines, then compare the panels, buttons and text lines, or
 * the tile grid, where each row is one line of '#', '.', 'o' or 'x'. Tick counts set how far the
 * fixed updates run before each check, so every timing asserted here is a frame count.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests : Play
{
    [Fact]
    public void TheRightButtonTurnsThePieceOncePerPress()
    {
        Start(2);
        Do("click 2\ntick 30\n" + Over(2, 2) + "\ntick");
        string flat = Mass();
        Assert.Equal("######\n#ooo##\n#ooo##\n######\n######\n######\n", flat);

        Do("down right\ntick 3");
        Assert.Equal("######\n##oo##\n##oo##\n##oo##\n######\n######\n", Mass());

        Do(string.Concat(Enumerable.Repeat("up right\ntick\ndown right\ntick\n", 3)) + "up right\ntick");
        Assert.Equal(flat, Mass());
    }

    [Fact]
    public void APieceOverACutTileOrPastTheMassLightsRedAndCutsNothing()
    {
        Start(2);
        Do("click 2\ntick 30");
        // One tile at (1,1) is cut first so the test has a cut tile to aim at. Each of the four
        // spots below must light red with no white, and afterwards the mass must match the one
        // before.
        Cut(1, 1);
        string cut = MassAfterLeaving();

        // over cut tiles, over the left edge, over the right edge, over the top
        foreach ((int column, int row) in new[] { (2, 2), (0, 3), (5, 3), (3, 0) })
        {
            Cut(column, row);
            Assert.Contains("x", Mass());
            Assert.DoesNotContain("o", Mass());
        }

        Assert.Equal(cut, MassAfterLeaving());
        Assert.Contains("> 2 Plastic Brick", Do("show"));
    }

    [Fact]
    public void ClickingAPieceSelectsItAndTheArrowsScrollALongList()
    {
        Start(25);
        // Clicking a piece's label selects it: Coal becomes the marked line, and its 2 by 2 shape
        // is cut at the top-left corner.
        Do("click 2\ntick 30\nclick Coal");
        Assert.Contains("> 4 Coal", Do("show"));
        Cut(0, 0);
        Assert.Equal("..####\n..####\n######\n######\n######\n######\n", MassAfterLeaving());

        Do("click Menu\ntick 30\nclick 25\ntick 30");
        // Level 25 lists four pieces at a time. The first Down shows Up and moves the list on by
        // one piece, and after the second Down the Down button is gone.
        Assert.Equal("buttons: 2 Bell | 4 Coal | 6 Small Plastic Brick | 1 Sock | Restart | Down | Menu | Mute", Shown("buttons"));
        Do("click Down");
        Assert.Equal("buttons: 4 Coal | 6 Small Plastic Brick | 1 Sock | 1 Straight Sock | Restart | Up | Down | Menu | Mute", Shown("buttons"));
        Do("click Down\nclick Left Shoe");
        Assert.Equal("buttons: 6 Small Plastic Brick | 1 Sock | 1 Straight Sock | 1 Left Shoe | Restart | Up | Menu | Mute", Shown("buttons"));
        Assert.Contains("> 1 Left Shoe", Do("show"));
        Do("click Up\nclick Up");
        // Two Ups scroll back to the start, where Bell is shown again but not selected.
        Assert.Contains("  2 Bell\n", Do("show"));
    }

    [Fact]
    public void LevelOneOpensWithATutorialThatOkaySteps()
    {
        Start();
        // A cut made before the tutorial is dismissed leaves the mass whole.
        Do("click 1\ntick 30");
        Assert.Equal("dialogueText: Welcome to Gingerbread Planner!", Shown("dialogueText"));
        Cut(0, 2);
        Assert.DoesNotContain(".", MassAfterLeaving());

        Do("click Okay");
        Assert.Equal("dialogueText: Your goal is to make gingerbreads out of the entire mass.", Shown("dialogueText"));
        // Eight Okays in all end the dialogue. It is still shown after 14 ticks and gone after the
        // 15th, after which a cut works.
        Do(string.Concat(Enumerable.Repeat("click Okay\n", 7)) + "tick 14");
        Assert.StartsWith("panels: gamePanel, dialoguePanel\n", Do("show"));
        Do("tick");
        Assert.StartsWith("panels: gamePanel\n", Do("show"));
        Cut(0, 2);
        Assert.Equal("######\n######\n..####\n..####\n######\n######\n", MassAfterLeaving());
    }

    [Fact]
    public void TheCompletionPanelPlaysTheNextLevelOrTheSameAgain()
    {
        Start(2);
        SolveLevelTwo();
        Do("click Play Again\ntick 30");
        Assert.Contains("> 3 Plastic Brick", Do("show"));
        Assert.Equal("percentageText: 0%", Shown("percentageText"));
        Cut(1, 1);
        Do("click Restart\ntick 30");
        Assert.Contains("> 3 Plastic Brick", Do("show"));
        Assert.DoesNotContain(".", MassAfterLeaving());
        // One template tile plus 36 grid tiles remain after Restart, so restarting replaces the
        // tiles rather than adding to them.
        Assert.Equal(1 + 36, player.game.tilesPanel.transform.childCount);

        SolveLevelTwo();
        Do("click Next Level\ntick 30");
        // Next Level opens level 3, with two pieces and a 5 by 5 mass.
        Assert.Equal("buttons: 4 Coal | 1 Gift Tape | Restart | Menu | Mute", Shown("buttons"));
        Assert.Equal("#####\n#####\n#####\n#####\n#####\n", MassAfterLeaving());

        // the panels swap behind the opaque transition
        Do("click Menu");
        string shown = "";
        // Ticks until the menu shows, for at most 30 ticks. At that point the transition is still
        // active and fully opaque, so the swap happens while the screen is covered.
        for (int tick = 0; tick < 30 && !shown.StartsWith("panels: menuPanel"); tick++)
        {
            shown = Do("tick\nshow");
        }
        Assert.StartsWith("panels: menuPanel, transitionPanel\n", shown);
        Assert.Contains("transition: 1.00", shown);
    }

    [Fact]
    public void CustomLevelsOpenOnceLevelFourteenIsBeaten()
    {
        // With Start(14), Custom Level stays locked and clicking it opens nothing. With 15, the
        // click opens the load panel and the button leaves the buttons line, and Load with an
        // empty code closes the panel again.
        Assert.Contains("Custom Level (locked)", Start(14));
        Assert.StartsWith("panels: menuPanel\n", Do("click Custom Level\nshow"));

        Start(15);
        Assert.StartsWith("panels: menuPanel, loadCustomLevelPanel\n", Do("click Custom Level\nshow"));
        Assert.DoesNotContain("Custom Level", Shown("buttons"));
        Assert.StartsWith("panels: menuPanel\n", Do("click Load\nshow"));

        // This is the code the editor test exports; loading it gives a 2 by 2 mass and two Domino
        // pieces.
        Do("click Custom Level\ntype levelCodeInput 2|0|0|1|0|;2;Domino;!&\nclick Load\ntick 30");
        Assert.Contains("> 2 Domino", Do("show"));
        Assert.Equal("##\n##\n", MassAfterLeaving());
    }

    [Fact]
    public void TheEditorExportsADrawnPieceAsAPlayableLevelCode()
    {
        Assert.Contains("Level Editor (locked)", Start(14));
        Start(15);
        Do("click Level Editor\ntick 30");
        Assert.Equal("dialogueText: Welcome to the level editor. I will guide you how to use it as it's pretty complicated.", Shown("dialogueText"));
        // Thirteen Okays and 15 ticks end the editor tutorial on a 9 by 9 mass with one cut tile
        // at its centre.
        Do(string.Concat(Enumerable.Repeat("click Okay\n", 12)) + "tick 15");
        Assert.Equal("#########\n#########\n#########\n#########\n####.####\n#########\n#########\n#########\n#########\n", MassAfterLeaving());

        Do("click Add");
        Assert.DoesNotContain("gingerbreads:\n  ", Do("show"));
        Cut(5, 4, 9);
        // None of these commands may return a message, and afterwards the list shows 2 Domino
        // first.
        Assert.Equal("", Do("type nameInput Domino\ntype amountInput \nclick Add\ntype amountInput 2\ntype sizeInput 2\nclick Add"));
        Assert.Contains("gingerbreads:\n  2 Domino\n", Do("show"));
        Do("mouse 0 0\ntick\nclick New\n" + Over(0, 0, 9) + "\ntick");
        Assert.Equal(1, MassAfterLeaving().Count(c => c == '.'));

        Do("click Export");
        Assert.Equal("codeInput: [2|0|0|1|0|;2;Domino;!&]", Shown("codeInput"));
        Do("click Menu\ntick 30\nclick Custom Level\ntype levelCodeInput 2|0|0|1|0|;2;Domino;!&\nclick Load\ntick 30");
        // Cutting at (0,0) and (0,1) completes the loaded level.
        Cut(0, 0, 2);
        Cut(0, 1, 2);
        Assert.StartsWith("panels: gamePanel, levelCompletedPanel\n", Do("show"));

        Start(15);
        // On a second run the editor opens without its tutorial, and ? brings the dialogue back.
        Assert.StartsWith("panels: gamePanel, editorPanel\n", Do("click Level Editor\ntick 30\nshow"));
        Assert.StartsWith("panels: gamePanel, editorPanel, dialoguePanel\n", Do("click ?\nshow"));
    }

    [Fact]
    public void TheDeveloperLevelOpensAfterTheLastLevelAndKeepsItsAmounts()
    {
        Assert.Contains("Developer Level (locked)", Start(28));
        Start(29);
        Do("click Developer Level\ntick 30");
        // Level 29's amount does not fall with use: 99 Coal remain after the cut, which covers 1%
        // of its 30-row mass.
        Cut(1, 1, 30);
        Assert.Contains("> 99 Coal", Do("show"));
        Assert.Equal("percentageText: 1%", Shown("percentageText"));
        Assert.Equal(30, Mass().Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
    }

    [Fact]
    public void MuteStopsTheMusicAndLastsIntoTheNextRun()
    {
        Start();
        // Mute stops the music and swaps the menu icon, and a new Start keeps both.
        Assert.Equal("music: stopped", Do("click Mute\nshow").Split('\n').First(line => line.StartsWith("music")));
        Assert.Equal("volumeOff", player.game.menuButtons[5].GetComponent<Image>().sprite.name);

        Assert.Contains("music: stopped", Start());
        Assert.Equal("volumeOff", player.game.menuButtons[5].GetComponent<Image>().sprite.name);
        Assert.Contains("music: playing", Do("click Mute\nshow"));
        Assert.Equal("volumeOn", player.game.menuButtons[5].GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void QuitEndsTheGameAndTheLinksGoToTheBrowser()
    {
        Start();
        // Console output is captured because OpenURL prints the address instead of opening it.
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        Do("click Website\nclick Music");
        Console.SetOut(console);
        Assert.Equal("open https://alnovel.eu\nopen https://free-music.example/royalty-free-music/jingle-bells-8bit/\n", printed.ToString());

        Assert.False(player.quit);
        // Quit reaches player.quit through Application.quitting.
        Do("click Quit");
        Assert.True(player.quit);
    }

    [Fact]
    public void OtherScreenSizesPointAtTheSameTiles()
    {
        Start(2, "1280x720");
        // At 1280 by 720 the game panel is scaled by 2/3. The pointer at 480,520 cuts the same 3
        // by 2 corner as 1040,780 does on a 2560 by 1080 screen.
        Assert.Equal(2f / 3f, player.game.gamePanel.transform.localScale.x, 4);
        Do("click 2\ntick 30\nmouse 480 520\ndown\ntick\nup\ntick");
        string cut = MassAfterLeaving();
        Assert.Equal("...###\n...###\n######\n######\n######\n######\n", cut);

        Start(2, "2560x1080");
        Do("click 2\ntick 30\nmouse 1040 780\ndown\ntick\nup\ntick");
        Assert.Equal(cut, MassAfterLeaving());
    }

    [Fact]
    public void ButtonsGrowOnHoverAndShrinkWhenPressed()
    {
        Start();
        Transform quit = player.game.menuButtons[0].transform;
        Do("mouse 1620 60\ntick 3");
        // Hovering grows the Quit button to 1.06 within three ticks and holds it there. Moving
        // away returns it to 1 within four ticks, and pressing shrinks it to 0.97 in one tick.
        Assert.Equal(1.06f, quit.localScale.x);
        Do("tick 2");
        Assert.Equal(1.06f, quit.localScale.x);
        Do("mouse 0 0\ntick 4");
        Assert.Equal(1f, quit.localScale.x);
        Do("mouse 1620 60\ndown\ntick");
        Assert.Equal(0.97f, quit.localScale.x);
    }

    [Fact]
    public void TheCompletionPanelGrowsFromNothingAndTheTransitionFades()
    {
        Start(2);
        Do("click 2");
        // Takes one sample per tick over 31 ticks: the transition's alpha, or -1 when the
        // transition is inactive or a tick returned a message. The alpha starts at 0 and never
        // falls before the first 1, then never rises over the next 15 samples, and the panel is
        // gone by sample 29.
        float[] fade = Enumerable.Range(0, 31).Select(i => Do("tick") == "" && player.game.transitionPanel.activeSelf ? player.game.transitionPanel.GetComponent<Image>().color.a : -1f).ToArray();
        int opaque = Array.IndexOf(fade, 1f);
        Assert.Equal(0f, fade[0]);
        Assert.Equal(fade.Take(opaque + 1).Order(), fade.Take(opaque + 1));
        Assert.Equal(fade.Skip(opaque).Take(15).OrderDescending(), fade.Skip(opaque).Take(15));
        Assert.Equal(-1f, fade[29]);

        SolveLevelTwo();
        Transform panel = player.game.levelCompletedPanel.transform;
        // After the level is solved, the completion panel starts at scale 0.05 and reaches 1.2
        // after 23 more ticks, where it stays.
        Assert.Equal(0.05f, panel.localScale.x, 4);
        Do("tick 23");
        Assert.Equal(1.2f, panel.localScale.x, 4);
        Do("tick");
        Assert.Equal(1.2f, panel.localScale.x, 4);
    }
}
