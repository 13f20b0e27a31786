using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// the tests share the engine's static input, screen and prefs
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example on prefs of its own and plays it through the example's commands.
public abstract class Play
{
    protected Player player;

    protected Play()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
    }

    // a new run of the example, with the given number of levels unlocked in the prefs
    protected string Start(int levelsUnlocked = 1, params string[] args)
    {
        if (levelsUnlocked > 1)
        {
            PlayerPrefs.SetInt("levelsUnlocked", levelsUnlocked);
        }
        player = new Player(args);
        return Do("show");
    }

    protected string Do(string commands)
    {
        return string.Concat(commands.Split('\n').Select(player.Do));
    }

    // the pointer over the centre of a tile, column and row counted from the mass's top-left
    protected static string Over(int column, int row, int massSize = 6)
    {
        int unit = 960 / massSize;
        return $"mouse {480 + unit * column + unit / 2} {60 + unit * (massSize - 1 - row) + unit / 2}";
    }

    protected string Cut(int column, int row, int massSize = 6)
    {
        return Do(Over(column, row, massSize) + "\ndown\ntick\nup\ntick");
    }

    protected string Shown(string part)
    {
        return Do("show").Split('\n').First(line => line.StartsWith(part + ":"));
    }

    protected string Mass()
    {
        string shown = Do("show");
        return shown.Substring(shown.IndexOf("mass:\n") + 6);
    }

    // the pointer leaves the mass, so that its highlight is taken off
    protected string MassAfterLeaving()
    {
        Do("mouse 0 0\ntick");
        return Mass();
    }

    // plays level 2 from the menu to its end
    protected string SolveLevelTwo()
    {
        Do("click 2\ntick 30");
        Cut(1, 1);
        Cut(4, 1);
        Cut(1, 3);
        Do("click Coal");
        Cut(0, 4);
        Cut(2, 4);
        Cut(4, 4);
        Cut(3, 2);
        Do("click Small Plastic Brick\n" + Over(5, 2) + "\ndown right\ntick\nup right\ntick");
        return Cut(5, 2) + Do("show");
    }
}
