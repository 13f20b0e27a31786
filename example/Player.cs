// Does the engine's part for the game: loads the scene, calls Start, runs the fixed updates and
// turns typed commands into input, and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Player
{
    /// <summary>
    /// The scene's script component, returned by Scene.Build; every command reads or drives the
    /// game through it and the objects its fields point at.
    /// </summary>
    public readonly script game;
    /// <summary>
    /// Set to true through Application.quitting when the game calls Application.Quit; Program's
    /// read loop checks it before reading each line.
    /// </summary>
    public bool quit;

    // platform and window size come from the arguments: mobile, browser, WIDTHxHEIGHT
    public Player(params string[] args)
    {
        // An argument equal to "mobile" wins over "browser", and with neither the platform is
        // LinuxPlayer. The first argument that contains an x gives the size, so "1280x720" sets
        // 1280 by 720; with no such argument the size is 1920 by 1080.
        Application.isMobilePlatform = args.Contains("mobile");
        Application.platform = Application.isMobilePlatform ? RuntimePlatform.Android : args.Contains("browser") ? RuntimePlatform.WebGLPlayer : RuntimePlatform.LinuxPlayer;
        string[] size = args.FirstOrDefault(arg => arg.Contains('x'))?.Split('x') ?? new[] { "1920", "1080" };
        Screen.width = int.Parse(size[0]);
        Screen.height = int.Parse(size[1]);
        // Input is static, so the pointer, both buttons and the touches are reset here; otherwise
        // a Player made after another would start with the earlier one's input.
        Input.mousePosition = new Vector3(0f, 0f, 0f);
        Input.mouseButtons[0] = Input.mouseButtons[1] = false;
        Input.touches.Clear();
        Application.quitting += () => quit = true;

        // The whole scene is built before Start is sent, so all of the script's fields are already
        // set when its Start runs.
        game = Scene.Build();
        game.gameObject.SendMessage("Start");
    }

    /// <summary>
    /// Returns the text to print: "" when the command worked, and otherwise a message for a missed
    /// click, an exception or an unknown command, or the screen for show. The line is trimmed
    /// before it is split on single spaces, so "type amountInput " has only two words and sets the
    /// field to "".
    /// </summary>
    public string Do(string line)
    {
        string[] words = line.Trim().Split(' ');
        // The rest is everything after the command word, e.g. "click Level Editor" gives "Level
        // Editor".
        string rest = string.Join(" ", words.Skip(1));
        try
        {
            switch (words[0])
            {
                case "mouse":
                    Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0f);
                    break;
                case "down":
                case "up":
                    // Only a rest of exactly "right" selects button 1; any other rest, such as
                    // "left" or nothing, sets button 0.
                    Input.mouseButtons[rest == "right" ? 1 : 0] = words[0] == "down";
                    break;
                case "tick":
                    // An empty rest means one step; "tick 30" sends FixedUpdate thirty times, and
                    // a count of zero or less sends none.
                    for (int i = 0; i < (rest == "" ? 1 : int.Parse(rest)); i++)
                    {
                        game.gameObject.SendMessage("FixedUpdate");
                    }
                    break;
                case "click":
                    // Searches the active objects under the canvas depth first and takes the first
                    // button that has area and whose object name or any child label equals the
                    // rest. A hidden or zero-width button is never clicked, and an earlier match
                    // shadows a later one with the same label.
                    Button button = Objects(game.menuPanel.transform.parent).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null && HasArea(b) && (b.name == rest || Labels(b).Contains(rest)));
                    if (button == null)
                    {
                        return "no button " + rest + "\n";
                    }
                    button.onClick.Invoke();
                    break;
                case "type":
                    // With no matching input field, First throws and the catch below returns the
                    // message. The text is every word after the field name, joined with single
                    // spaces.
                    Objects(game.menuPanel.transform.parent).First(o => o.name == words[1] && o.GetComponent<TMP_InputField>() != null).GetComponent<TMP_InputField>().text = string.Join(" ", words.Skip(2));
                    break;
                case "screen":
                    Screen.width = int.Parse(words[1]);
                    Screen.height = int.Parse(words[2]);
                    break;
                case "show":
                    return Show();
                default:
                    return "commands: mouse X Y, down, up, down right, up right, tick [N], click LABEL, type NAME TEXT, screen W H, show\n";
            }
        }
        catch (Exception e)
        {
            // A missing or unparsable argument, such as "mouse 5", ends here as a line like
            // "IndexOutOfRangeException: ..." and skips the touch update below.
            return e.GetType().Name + ": " + e.Message + "\n";
        }

        // on a phone the finger is the pointer
        Input.touches.Clear();
        // Touches are rebuilt after each command that did not return early. On a mobile platform a
        // held left button becomes one touch at the pointer, so the game sees a finger where a
        // desktop would see the mouse.
        if (Application.isMobilePlatform && Input.mouseButtons[0])
        {
            Input.touches.Add(new Touch { position = new Vector2(Input.mousePosition.x, Input.mousePosition.y) });
        }
        return "";
    }

    // the active children of a transform
    static IEnumerable<GameObject> Children(Transform parent)
    {
        // Only the child's own active flag is checked, and Objects never descends into an inactive
        // child, so that child's whole subtree is hidden.
        return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).gameObject).Where(child => child.activeSelf);
    }

    // the active objects below a transform, depth first
    static IEnumerable<GameObject> Objects(Transform parent)
    {
        // Each child comes before its own descendants, and siblings keep their order. For children
        // A (with child B) and C, the order is A, B, C. The sequence is lazy, so it shows the
        // scene as it is when enumerated.
        return Children(parent).SelectMany(child => Objects(child.transform).Prepend(child));
    }

    static bool HasArea(Component component)
    {
        // No area means an Image of zero width or a zero x scale. An object without an Image
        // passes the size test, because the null from ?. is not equal to 0, so only its scale
        // counts.
        return component.GetComponent<Image>()?.rectTransform.sizeDelta.x != 0f && component.transform.localScale.x != 0f;
    }

    static List<string> Labels(Button button)
    {
        // Only direct active children with a non-empty Text count; TextMeshPro text is never a
        // label.
        return Children(button.transform).Select(o => o.GetComponent<Text>()?.text).Where(text => !string.IsNullOrEmpty(text)).ToList();
    }

    string Show()
    {
        StringBuilder screen = new StringBuilder();
        // The panels are listed in this fixed order whenever they are active in the hierarchy, so
        // a child panel such as dialoguePanel appears only while gamePanel is active too.
        GameObject[] panels = { game.menuPanel, game.loadCustomLevelPanel, game.gamePanel, game.editorPanel, game.dialoguePanel, game.levelCompletedPanel, game.transitionPanel };
        screen.AppendLine("panels: " + string.Join(", ", panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
        if (game.transitionPanel.activeSelf)
        {
            screen.AppendLine("transition: " + game.transitionPanel.GetComponent<Image>().color.a.ToString("0.00"));
        }

        List<string> buttons = new List<string>();
        // A single walk sorts every active object. A button with area goes to the buttons line,
        // and an input field prints its text in brackets. Any other text prints on its own line
        // unless its parent is a button or input field, whose text is already shown.
        foreach (GameObject shown in Objects(game.menuPanel.transform.parent))
        {
            Button button = shown.GetComponent<Button>();
            TMP_InputField input = shown.GetComponent<TMP_InputField>();
            string text = shown.GetComponent<Text>()?.text ?? shown.GetComponent<TextMeshProUGUI>()?.text;
            if (button != null && HasArea(button))
            {
                // A button counts as locked when any active object named lock below it has area,
                // so the level button's zero-size lock never marks it.
                bool locked = Objects(shown.transform).Any(o => o.name == "lock" && HasArea(o.transform));
                List<string> labels = Labels(button);
                // Labels are joined with spaces, so a count and a name give "2 Plastic Brick"; a
                // button with no labels is shown by its object name.
                buttons.Add((labels.Count > 0 ? string.Join(" ", labels) : shown.name) + (locked ? " (locked)" : ""));
            }
            else if (input != null)
            {
                screen.AppendLine(shown.name + ": [" + input.text + "]");
            }
            else if (!string.IsNullOrEmpty(text) && shown.transform.parent.GetComponent<Button>() == null && shown.transform.parent.GetComponent<TMP_InputField>() == null)
            {
                screen.AppendLine(shown.name + ": " + text);
            }
        }
        screen.AppendLine("buttons: " + string.Join(" | ", buttons));
        screen.AppendLine("music: " + (game.music.isPlaying ? "playing" : "stopped"));

        if (game.gamePanel.activeSelf)
        {
            screen.AppendLine("gingerbreads:");
            // Each visible piece takes one line. Child 3 is the selected image in the layout Scene
            // builds (label, name, icon, selected), and when it is active the line starts with ">
            // ".
            foreach (GameObject piece in Children(game.gingerbreadsPanel.transform).Where(o => HasArea(o.transform)))
            {
                screen.AppendLine((piece.transform.GetChild(3).gameObject.activeSelf ? "> " : "  ") + string.Join(" ", Labels(piece.GetComponent<Button>())));
            }

            // one character a tile: # uncut, . cut, o lit white, x lit red
            List<Image> tiles = Objects(game.tilesPanel.transform).Select(o => o.GetComponent<Image>()).Where(tile => tile != game.exampleTile).ToList();
            // The tiles other than the template are read as a square grid in row order. For
            // example, 36 tiles give a side of 6 and a line break after tiles 5, 11 and so on.
            int massSize = (int)Math.Sqrt(tiles.Count);
            screen.AppendLine("mass:");
            for (int i = 0; i < tiles.Count; i++)
            {
                Color color = tiles[i].color;
                // White is tested before red because white also has a red channel of 1; a fully
                // transparent tile is '.' whatever its colour.
                screen.Append(color.a == 0f ? '.' : color == new Color(1f, 1f, 1f) ? 'o' : color.r == 1f ? 'x' : '#');
                if (i % massSize == massSize - 1)
                {
                    screen.AppendLine();
                }
            }
        }
        return screen.ToString();
    }
}
