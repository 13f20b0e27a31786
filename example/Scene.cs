// The scene that the engine would load, built in code: the objects that the script's fields name
// and the children that it reaches, at 1920 x 1080 screen positions, each button named by its
// label, with a sized image, and wired to its handler as the scene wires it.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// The cast holds because every GameObject here is created with a RectTransform. Width and
    /// height default to zero, so a placed object without an Image still passes Player.HasArea,
    /// while an Image given zero width does not.
    /// </summary>
    static GameObject Place(string name, GameObject parent, float x, float y, float width = 0f, float height = 0f)
    {
        GameObject placed = new GameObject(name);
        // With a null parent the object is a root. SetParent appends the child, so children keep
        // the order they were added in, which Player's depth-first walk and its GetChild indexes
        // rely on.
        placed.transform.SetParent(parent?.transform, false);
        placed.transform.position = new Vector3(x, y, 0f);
        ((RectTransform)placed.transform).sizeDelta = new Vector2(width, height);
        return placed;
    }

    static Image AddImage(string name, GameObject parent, float x, float y, float width, float height)
    {
        return Place(name, parent, x, y, width, height).AddComponent<Image>();
    }

    /// <summary>
    /// Text gets no size; Player.Show prints it as "name: text" unless its parent is a button or
    /// input field.
    /// </summary>
    static Text AddText(string name, GameObject parent, float x, float y, string text)
    {
        Text added = Place(name, parent, x, y).AddComponent<Text>();
        added.text = text;
        return added;
    }

    // the label is the button's first child
    static Button AddButton(string label, GameObject parent, float x, float y, float width, float height, UnityAction onClick = null)
    {
        // The button object is named by its label, so a click can still match it by name after the
        // label text is emptied, as happens for Level and Gingerbread.
        GameObject button = AddImage(label, parent, x, y, width, height).gameObject;
        AddText("label", button, x, y, label);
        Button added = button.AddComponent<Button>();
        // Buttons made without a handler keep an empty onClick here, e.g. Restart, Next Level,
        // both Play Again buttons and three of the menu buttons.
        if (onClick != null)
        {
            added.onClick.AddListener(onClick);
        }
        return added;
    }

    static GameObject AddInput(string name, GameObject parent, float x, float y)
    {
        // Every input field is 400 by 70. Its inner "text" object is the textComponent, which
        // Player.Show skips because its parent holds the input field.
        GameObject input = AddImage(name, parent, x, y, 400f, 70f).gameObject;
        input.AddComponent<TMP_InputField>().textComponent = Place("text", input, x, y).AddComponent<TextMeshProUGUI>();
        return input;
    }

    static GameObject AddTextMesh(string name, GameObject parent, float x, float y)
    {
        GameObject text = Place(name, parent, x, y);
        text.AddComponent<TextMeshProUGUI>();
        return text;
    }

    public static script Build()
    {
        // The canvas and the Game object are roots. Player walks from menuPanel's parent, which is
        // the canvas, so the Game, camera and audio objects never appear in its output.
        GameObject canvas = Place("Canvas", null, 960f, 540f, 1920f, 1080f);
        script game = Place("Game", null, 0f, 0f).AddComponent<script>();

        // menu
        GameObject menu = game.menuPanel = Place("menuPanel", canvas, 960f, 540f, 1920f, 1080f);
        game.levelsPanel = Place("levelsPanel", menu, 960f, 540f);
        // The level button's label text is emptied, and its lock has zero size, so Show never
        // marks it as locked.
        game.exampleLevelButton = AddButton("Level", game.levelsPanel, 435f, 800f, 150f, 150f);
        game.exampleLevelButton.transform.GetChild(0).GetComponent<Text>().text = "";
        AddImage("lock", game.exampleLevelButton.gameObject, 435f, 800f, 0f, 0f);

        Button custom = game.loadCustomLevelButton = AddButton("Custom Level", menu, 560f, 130f, 360f, 100f);
        AddImage("icon", custom.gameObject, 420f, 130f, 60f, 60f);
        Button editor = AddButton("Level Editor", menu, 960f, 130f, 360f, 100f);
        Button developer = AddButton("Developer Level", menu, 1360f, 130f, 360f, 100f);
        // Each of these three menu buttons gets a visible 40 by 50 lock 150 to the right of its
        // centre, e.g. at x 710 for the custom level button. Show lists them as locked while the
        // lock stays active.
        foreach (Button locked in new[] { custom, editor, developer })
        {
            AddImage("lock", locked.gameObject, locked.transform.position.x + 150f, 130f, 40f, 50f);
        }

        // The load panel sits inside the menu, so it appears in the panels line only while the
        // menu is active.
        game.loadCustomLevelPanel = Place("loadCustomLevelPanel", menu, 560f, 130f);
        game.levelCodeInput = AddInput("levelCodeInput", game.loadCustomLevelPanel, 500f, 130f);
        // levelCodeInputText is the input's inner text object, not the field itself.
        game.levelCodeInputText = game.levelCodeInput.GetComponent<TMP_InputField>().textComponent.gameObject;

        // The order is fixed: index 0 is Quit and index 5 is Mute, which the sprite assignment at
        // the end of Build and the tests index directly.
        game.menuButtons = new List<Button>
        {
            AddButton("Quit", menu, 1620f, 60f, 180f, 80f, game.quitClicked),
            custom,
            editor,
            developer,
            AddButton("Website", menu, 100f, 60f, 180f, 80f, game.visitk327eu),
            AddButton("Mute", menu, 1820f, 60f, 100f, 100f, game.muteClicked),
            AddButton("Music", menu, 300f, 60f, 180f, 80f, game.visitMusic),
            AddButton("Load", game.loadCustomLevelPanel, 760f, 130f, 100f, 80f, game.loadClicked)
        };
        game.browserWarning = AddText("browserWarning", menu, 960f, 1040f, "This is the browser version, the desktop version runs better.");
        game.browserWarningRed = AddText("browserWarningRed", menu, 960f, 1000f, "Progress is kept only in this browser.");

        // game
        GameObject panel = game.gamePanel = Place("gamePanel", canvas, 960f, 540f, 1920f, 1080f);
        // The mass area is 960 by 960 and centred, so it spans x 480 to 1440 and y 60 to 1020. The
        // template tile sits at its corner (480, 1020), and Show leaves it out of the grid.
        game.tilesPanel = AddImage("tilesPanel", panel, 960f, 540f, 960f, 960f).gameObject;
        game.exampleTile = AddImage("tile", game.tilesPanel, 480f, 1020f, 8f, 8f);
        game.gingerbreadsPanel = Place("gingerbreadsPanel", panel, 240f, 540f);
        // This template's children are, in order, label, name, icon and selected. Show reads child
        // 3 as the selected mark, so any new child must keep that index.
        Button gingerbread = game.exampleGingerbread = AddButton("Gingerbread", game.gingerbreadsPanel, 240f, 900f, 400f, 220f);
        gingerbread.transform.GetChild(0).GetComponent<Text>().text = "";
        AddText("name", gingerbread.gameObject, 280f, 860f, "");
        AddImage("icon", gingerbread.gameObject, 120f, 900f, 120f, 120f);
        AddImage("selected", gingerbread.gameObject, 420f, 900f, 40f, 40f);
        game.examplePixel = AddImage("pixel", panel, 120f, 900f, 8f, 8f);

        game.restartButton = AddButton("Restart", panel, 1680f, 760f, 300f, 80f);
        // Up and Down pass -1 and 1 to updateGingerbreadPanel.
        game.arrowUp = AddButton("Up", panel, 240f, 1040f, 160f, 45f, () => game.updateGingerbreadPanel(-1));
        game.arrowDown = AddButton("Down", panel, 240f, 40f, 160f, 45f, () => game.updateGingerbreadPanel(1));
        game.cutOutButton = AddButton("Cut Out", panel, 1575f, 905f, 190f, 120f, game.mobileCut);
        game.rotateButton = AddButton("Rotate", panel, 1785f, 905f, 190f, 120f, game.mobileRotate);

        // The editor panel lives inside the game panel. It is hidden only at the end of Build,
        // after its inputs and buttons have been added under it.
        game.editorPanel = Place("editorPanel", panel, 1680f, 500f);
        game.nameInput = AddInput("nameInput", game.editorPanel, 1680f, 680f);
        game.amountInput = AddInput("amountInput", game.editorPanel, 1680f, 600f);
        game.sizeInput = AddInput("sizeInput", game.editorPanel, 1680f, 360f);
        game.codeInput = AddInput("codeInput", game.editorPanel, 1680f, 280f);

        // Add, Export and ? are children of the editor panel, so they can be clicked only while it
        // is active; both Mute buttons call the same handler.
        game.ingameButtons = new List<Button>
        {
            AddButton("Menu", panel, 1680f, 1030f, 300f, 70f, () => game.startTransition(0)),
            game.restartButton,
            game.arrowUp,
            game.arrowDown,
            game.cutOutButton,
            game.rotateButton,
            AddButton("Add", game.editorPanel, 1600f, 500f, 150f, 70f, game.addGingerbread),
            AddButton("Export", game.editorPanel, 1760f, 500f, 150f, 70f, game.exportLevel),
            AddButton("?", game.editorPanel, 1850f, 1030f, 60f, 60f, () => game.editorTutorial(true)),
            AddButton("Mute", panel, 1850f, 60f, 80f, 80f, game.muteClicked)
        };
        game.percentageText = AddTextMesh("percentageText", panel, 1680f, 160f);
        // The shade is offset 4 to the right of and 4 below percentageText.
        game.percentageTextShade = AddTextMesh("percentageTextShade", panel, 1684f, 156f);

        // The completion panel is an 800 by 500 image inside the game panel and starts hidden.
        GameObject completed = game.levelCompletedPanel = AddImage("levelCompletedPanel", panel, 960f, 540f, 800f, 500f).gameObject;
        AddText("title", completed, 960f, 700f, "Level Completed!");
        Button completedMenu = AddButton("Menu", completed, 960f, 560f, 300f, 80f, () => game.startTransition(0));
        GameObject nextGroup = Place("next", completed, 960f, 420f);
        game.nextLevelButton = AddButton("Next Level", nextGroup, 800f, 420f, 300f, 80f);
        GameObject againGroup = Place("again", completed, 960f, 420f);
        // playAgainButtons[0] sits beside Next Level in the next group, and playAgainButtons[1]
        // sits alone in the again group. Both groups are left active under the hidden panel.
        game.playAgainButtons = new List<Button> { AddButton("Play Again", nextGroup, 1120f, 420f, 300f, 80f), AddButton("Play Again", againGroup, 960f, 420f, 300f, 80f) };
        game.completedPanelButtons = new List<Button> { completedMenu, game.nextLevelButton, game.playAgainButtons[0], game.playAgainButtons[1] };
        completed.SetActive(false);

        game.dialoguePanel = AddImage("dialoguePanel", panel, 960f, 540f, 1000f, 300f).gameObject;
        game.dialogueText = AddText("dialogueText", game.dialoguePanel, 960f, 580f, "");
        game.okayButton = AddButton("Okay", game.dialoguePanel, 960f, 440f, 200f, 80f, game.okayClicked);
        game.dialoguePanel.SetActive(false);
        game.editorPanel.SetActive(false);

        // The transition image covers the whole canvas and is added last, so it is the last object
        // in Player's walk. Build leaves it active with the default opaque white colour.
        game.transitionPanel = AddImage("transitionPanel", canvas, 960f, 540f, 1920f, 1080f).gameObject;
        game.mainCamera = Place("Main Camera", null, 0f, 0f).AddComponent<Camera>();
        game.clickSound = Place("clickSound", null, 0f, 0f).AddComponent<AudioSource>();
        game.music = Place("music", null, 0f, 0f).AddComponent<AudioSource>();

        // These sprites carry only names, which the tests compare to see which volume icon is set.
        game.green_24x24 = new Sprite { name = "green_24x24" };
        game.greenGingerbreadBackground = new Sprite { name = "greenGingerbreadBackground" };
        game.redGingerbreadBackground = new Sprite { name = "redGingerbreadBackground" };
        game.volumeOn = new Sprite { name = "volumeOn" };
        game.volumeOff = new Sprite { name = "volumeOff" };
        // The menu's Mute button starts with the volumeOn icon.
        game.menuButtons[5].GetComponent<Image>().sprite = game.volumeOn;
        return game;
    }
}
