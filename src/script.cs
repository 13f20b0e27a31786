using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Drives the whole game from FixedUpdate: menus, level loading, cutting shapes out of the mass,
/// the editor and all hand-made animations. Panels are swapped by SetActive, and clicks on the mass
/// are read from raw input rather than UI events.
/// </summary>
public class script : MonoBehaviour
{
	// everything is public so that I can set it inside of unity
	public List<Button> menuButtons = new List<Button>();
    public List<Button> ingameButtons = new List<Button>();
    public List<Button> completedPanelButtons = new List<Button>();

	public GameObject menuPanel;
    public GameObject gamePanel;
    public GameObject transitionPanel;
    public GameObject levelsPanel;
    public GameObject tilesPanel;
    public GameObject gingerbreadsPanel;
    public GameObject loadCustomLevelPanel;
    public GameObject levelCompletedPanel;
    public GameObject dialoguePanel;
    public GameObject editorPanel;

    // list that defines if buttons think that the mouse is hovering over that button or not
    List<bool> buttonHoverMenu = new List<bool>();
    List<bool> buttonHoverIngame = new List<bool>();
    List<bool> buttonHoverCompletedPanel = new List<bool>();
    List<bool> buttonHoverDialogue = new List<bool>();

    // if this is false then the selection will be removed can be kept otherwise, this is true by default so that it removes the selection when the program starts running
    bool removedSelection = true;

    public Camera mainCamera;

    // used to transition between panels, how many frames since it has started, set to -1 to disable transition
    int transitionFrame = -1;

    // how many levels the player has unlocked
    int levelsUnlocked = 1;

    // id of the level being played/currently being played
    int currentlyPlaying = 1;
    string currentlyPlayingCode = "";

    // [string with the width of the screen] + '|' + [string with the height of the screen]
    string previousDimensions = "";

    // how many inGameButtons I have defined in the unity editor, used to remove the ClonedInGameButtons
    int inGameButtonsAmount = 10;
    /// <summary>
    /// The first menuButtonsAmount entries are the fixed menu buttons. Indexes 1, 2, 3 and 5 are
    /// used directly by unlockSpecialModes and the mute code, so their order in the inspector
    /// matters.
    /// </summary>
    int menuButtonsAmount = 8;

    // texts showing the completion percentage
    public GameObject percentageText;
    public GameObject percentageTextShade;

    // list with all the tile objects
    List<Image> tiles = new List<Image>();

    // list with all the gingerbreads, one list inside the list is all the positions of the tiles of the gingerbread [x,y,x,y,x,y,etc]
    List<List<int>> gingerbreads = new List<List<int>>();

    // how many gingerbreads the player can put down
    List<int> gingerbreadAmounts = new List<int>();

    // gingerbread names
    List<string> gingerbreadNames = new List<string>();

    // inGameButtons for each gingerbread
    List<Button> gingerbreadButtons = new List<Button>();

    // gingerbread icon pixels
    List<Image> iconPixels = new List<Image>();

    // positions of the gingerbread that the player is currently drawing
    List<int> gingerbreadPositions = new List<int>();

    public Image exampleTile;
    public Image examplePixel;
    public Button exampleLevelButton;
    public Button exampleGingerbread;
    public Sprite green_24x24;
    public Sprite greenGingerbreadBackground;
    public Sprite redGingerbreadBackground;
    public List<Button> playAgainButtons = new List<Button>();
    public Sprite volumeOn;
    public Sprite volumeOff;

    // list with all the tiles that the mouse is currently hovering on preventing clipping
    List<Image> previouslySelected = new List<Image>();

    // list with all the colors the previously selected tiles were, so that this program can revert back when these tiles are not selected anymore
    List<Color> previousColors = new List<Color>();

    public Button arrowUp;
    public Button arrowDown;
    public Button loadCustomLevelButton;
    public Button restartButton;
    public Button nextLevelButton;
    public Button cutOutButton;
    public Button rotateButton;

    public Text browserWarning;
    public Text browserWarningRed;

    public Text dialogueText;
    /// <summary>
    /// An empty string ends each tutorial. Index 8 ends the level tutorial, which starts at 0.
    /// Index 21 ends the editor tutorial, which starts at 9. okayClicked relies on these
    /// terminators to stop before it runs past the array.
    /// </summary>
    string[] dialogues = new string[]
    {
        "Welcome to Gingerbread Planner!",
        "Your goal is to make gingerbreads out of the entire mass.",
        "This means that you must not leave any pixels of the mass.",
        "To cut a gingerbread out of the mass, hover your mouse over the mass and click.",
        "You can also rotate the gingerbread by clicking the right mouse button.",
        "The gingerbread selection menu is on the left side of the screen, click on a gingerbread to select it.",
        "The number on these buttons tells you how many pieces of that gingerbread you can make.",
        "That's everything that you have to know, good luck, have fun, and merry Christmas!",
        "",

        "Welcome to the level editor. I will guide you how to use it as it's pretty complicated.",
        "Firstly, the mass is where you will draw gingerbreads that the player will be able to use.",
        "You can also set the gingerbread name and how many times the player will be able to use it in the upper input fields.",
        "Use the add button to add the gingerbread, and the button that says New to start making a new gingerbread.",
        "You can see all the gingerbreads that you've added on the left side of your screen.",
        "You can set the mass size for the player using the bottom small input field.",
        "Once you're finished, use the Export button to get the level code.",
        "Make sure that all the gingerbreads that you draw are centered around the middle point.",
        "Sometimes when the gingerbread size is odd the icon will break, try moving the gingerbread by one pixel in that case.",
        "Don't put very high values in the amount input and the mass size input.",
        "You can read this tutorial once again by clicking the ? button.",
        "I hope you understood everything, have fun creating levels!",
        ""
    };

    // level codes follow this structure:
    // [size of the square mass]| followed by each gingerbread
    // a gingerbread is [x position]|[y position]| for each of its tiles, relative to the middle of the gingerbread, then ;[amount];[name];!
    // code is finished when the character & is read

    // array of each gingerbread's position for each level
    string[] levelCodes = new string[]
    {
        "6|0|0|0|1|1|1|1|0|;6;Coal;!0|0|-1|-1|-1|0|0|-1|1|0|1|-1|;2;Plastic Brick;!&",
        "6|0|0|-1|0|-1|-1|0|-1|1|0|1|-1|;3;Plastic Brick;!0|0|0|1|1|1|1|0|;4;Coal;!0|0|1|0|;1;Small Plastic Brick;!&",
        "5|0|0|1|0|1|1|0|1|;4;Coal;!0|0|1|0|2|0|0|-2|0|-1|-1|0|0|1|0|2|-2|0|;1;Gift Tape;!&",
        "6|0|0|-1|-1|-1|0|1|-1|1|0|0|1|;2;Heart;!0|0|0|-1|-1|0|1|0|;4;Christmas Tree Holder;!0|0|-1|-1|-1|0|0|-1|0|1|1|1|-2|1|-1|1|;1;Shoes;!&",
        "6|0|0|-1|-1|-1|0|1|-1|1|0|0|1|;2;Heart;!0|0|-1|0|0|-1|1|0|;2;Christmas Tree Holder;!0|0|-1|-1|1|0|1|-1|-1|0|;2;Bowl;!0|0|-1|0|-2|0|1|0|2|0|3|0|;1;Floor;!&",
        "6|0|0|-2|0|-1|0|1|0|2|0|3|0|;3;Floor;!0|0|1|0|1|1|0|1|;2;Coal;!0|0|-1|0|-1|-1|0|-1|1|-1|1|0|;1;Plastic Brick;!0|0|1|0|;2;Small Plastic Brick;!&",
        "6|0|0|-1|0|-2|0|1|0|2|0|3|0|;2;Floor;!0|0|-1|0|0|-1|1|0|1|-1|-1|-1|;2;Plastic Brick;!0|0|0|1|1|1|1|0|;2;Coal;!0|0|1|0|;2;Small Plastic Brick;!&",
        "6|0|0|-1|0|-2|0|1|0|2|0|3|0|;1;Floor;!0|0|0|-1|-1|-1|-1|0|-2|1|0|1|-1|1|1|1|;1;Shoes;!0|0|-1|0|0|-1|1|0|;2;Christmas Tree Holder;!0|0|1|0|;7;Small Plastic Brick;!&",
        "6|0|0|-1|0|0|-1|1|0|;5;Christmas Tree Holder;!0|0|0|1|1|1|;2;Sock;!0|0|-1|0|-2|0|1|0|2|0|3|0|;1;Floor;!0|0|-1|0|-2|0|1|0|;1;Small Floor;!&",
        "5|0|0|-1|0|-2|0|-1|-1|0|-1|0|-2|1|-1|1|0|2|0|0|1|;1;Christmas Tree;!0|0|0|1|1|1|;4;Sock;!0|0|-1|0|1|0|;1;Straight Sock;!&",
        "9|0|0|0|1|1|1|;24;Sock;!0|0|1|0|-1|0|;3;Straight Sock;!&",
        "6|0|0|0|1|1|1|1|0|;4;Coal;!0|0|-1|0|-1|-1|0|-1|1|-1|1|0|;2;Plastic Brick;!0|0|1|0|;2;Small Plastic Brick;!0|0|0|-1|0|1|1|1|;1;Right Shoe;!&",
        "12|0|0|0|1|1|1|1|0|;18;Coal;!0|0|1|0|;36;Small Plastic Brick;!&",
        "6|0|0|1|0|1|1|0|1|;3;Coal;!0|0|1|1|0|1|;4;Sock;!0|0|1|0|2|0|3|0|-1|0|-2|0|;2;Floor;!&",
        "6|0|0|1|0|1|1|0|1|;4;Coal;!0|0|0|1|1|1|;4;Sock;!0|0|1|0|;4;Small Plastic Brick;!&",
        "6|0|0|0|1|-1|1|-1|0|-1|-1|-1|-2|0|-2|0|-1|-2|-1|-2|0|1|0|1|-1|;1;Bauble;!0|0|0|1|1|1|;4;Sock;!0|0|1|0|;6;Small Plastic Brick;!&",
        "6|0|0|0|-1|-1|-1|-1|0|-1|1|-2|1|0|1|1|1|;2;Shoes;!0|0|1|1|0|1|1|0|;4;Coal;!0|0|1|0|;2;Small Plastic Brick;!&",
        "7|0|0|-2|0|-1|0|1|0|2|0|3|0|;7;Floor;!0|0|1|0|;2;Small Plastic Brick;!0|0|-1|0|1|0|;1;Straight Sock;!&",
        "7|0|0|0|-2|0|-1|-1|0|-2|0|0|1|0|2|1|0|2|0|;1;Gift Tape;!0|0|0|1|1|1|;4;Sock;!0|0|0|-1|0|1|-1|1|;4;Left Shoe;!0|0|-1|0|1|0|;4;Straight Sock;!&",
        "6|0|0|-2|0|-2|1|-2|2|-1|2|1|2|2|2|0|2|2|1|2|0|1|-2|1|-3|-1|-3|-1|-2|;1;Smile;!0|0|-1|0|1|0|;6;Straight Sock;!0|0|0|-1|0|1|1|1|;1;Right Shoe;!&",
        "6|0|0|1|0|-1|0|;4;Straight Sock;!0|0|0|1|1|1|;4;Sock;!0|0|1|0|;2;Small Plastic Brick;!0|0|0|1|1|1|1|0|;2;Coal;!&",
        "6|0|0|0|-1|0|1|1|1|;5;Right Shoe;!0|0|1|0|;2;Small Plastic Brick;!0|0|0|1|1|1|;4;Sock;!&",
        "10|0|0|-1|0|-2|0|1|0|2|0|1|-1|0|-1|-1|-1|0|-2|0|1|;4;Christmas Tree;!0|0|0|1|1|1|;8;Sock;!0|0|1|0|;18;Small Plastic Brick;!&",
        "8|0|0|-1|0|0|-1|1|-1|1|0|-1|-1|0|-2|-1|-2|-2|-1|-2|0|0|1|-1|1|;3;Bauble;!0|0|0|1|1|1|;8;Sock;!0|0|1|0|;2;Small Plastic Brick;!&",
        "8|0|0|-2|1|-1|1|0|1|1|1|2|1|1|0|-1|0|-1|-1|0|-1|1|-1|0|-2|0|2|;2;Bell;!0|0|0|1|1|1|1|0|;4;Coal;!0|0|1|0|;6;Small Plastic Brick;!0|0|0|1|1|1|;1;Sock;!0|0|1|0|-1|0|;1;Straight Sock;!0|0|0|-1|0|1|-1|1|;1;Left Shoe;!&",
        "8|0|0|-1|0|0|-1|1|0|;8;Christmas Tree Holder;!0|0|0|1|1|1|;2;Sock;!0|0|0|-1|-1|-1|-1|0|-1|1|-2|1|0|1|1|1|;2;Shoes;!0|0|-1|0|1|0|;2;Straight Sock;!0|0|1|0|;2;Small Plastic Brick;!&",
        "8|0|0|0|-1|-1|-1|-1|0|-1|1|-2|1|0|1|1|1|;2;Shoes;!0|0|0|-1|0|1|1|1|;2;Right Shoe;!0|0|0|-1|0|1|-1|1|;2;Left Shoe;!0|0|0|1|-1|1|-1|0|-2|0|-2|-1|-1|-1|-1|-2|0|-2|0|-1|1|-1|1|0|;1;Bauble;!0|0|0|1|1|1|;2;Sock;!0|0|-1|-1|-1|0|0|-1|1|-1|1|0|;1;Plastic Brick;!0|0|1|0|;4;Small Plastic Brick;!&",
        "20|0|0|1|1|1|0|0|1|;98;Coal;!0|0|0|1|1|1|;2;Sock;!0|0|1|0|;1;Small Plastic Brick;!&",
    };

    public GameObject levelCodeInput;
    public GameObject levelCodeInputText;

    public GameObject codeInput;
    public GameObject nameInput;
    public GameObject amountInput;
    public GameObject sizeInput;
    public AudioSource clickSound;
    public AudioSource music;
    public Button okayButton;

    // size of each tile in pixels, this is only changeable when the level is loaded
    int unit;
    // used for the timer, this number is the amount of hundreths of a second that have passed sinc the last update
    int time;
    // how many 1/50s of a second has passed since the last time I updated the time
    int tillTimeChange;
    // which menu the player is in, 0 - main menu, 1 - in game, 2 - level completed panel, 3 - dialogue
    int place;

    // mouse position in the coordinates of the 1920x1080 menu
    int mouseX;
    int mouseY;

    // selected gingerbread to be used for placement
    int selectedGingerbread;

    // so that it only clicks the mouse once and not every frame
    bool previouslyHeld;
    // so that it only rotates the gingerbread once and not every frame
    bool rightPreviouslyHeld;

    bool muted;

    // 0 is the original rotation, every increment adds 90 degrees, must always be smaller than 4 and can loop around
    int rotation;

    // true if gingerbread icon pixels have been added
    bool addedIcons;

    // used for the mobile buttons cut and rotate
    bool cutClicked;

    // frames left in the completion and dialogue animations
    int completionAnimationFrame;
    int dialogueEndAnimationFrame;
    int dialogueId;
    
    // total amount of tiles that the mass is made out of
    int tilesTotal;

    // tiles the player must cover to complete the level
    int tilesLeft;

    // different mode handling browser/non browser
    bool mobileVersion;
    bool browserVersion;
    
    // width and height of the square mass in tiles
    int massSize;

    // how many gingerbreads have been not shown, used to scroll through gingerbreads
    int gingerbreadScroll;

    Vector3 dialoguePanelPosition;

    // Start is called before the first frame update
    void Start()
    {
        // sets the different mode handling from the platform the game runs on
        mobileVersion = Application.isMobilePlatform;
        browserVersion = Application.platform == RuntimePlatform.WebGLPlayer;

        setResolution();

        gamePanel.SetActive(false);
        transitionPanel.SetActive(false);
        loadCustomLevelPanel.SetActive(false);

        // retrieve levels unlocked from the cache, otherwise set it to 1
        if (PlayerPrefs.HasKey("levelsUnlocked"))
        {
            levelsUnlocked = PlayerPrefs.GetInt("levelsUnlocked");
        }
        else
        {
            PlayerPrefs.SetInt("levelsUnlocked", 1);
        }

        // updates the level list
        updateLevelList();

        // creates a hover state for each of the buttons
        for (int i = 0; i < menuButtons.Count; i++)
        {
            buttonHoverMenu.Add(false);
        }

        for (int i = 0; i < ingameButtons.Count; i++)
        {
            buttonHoverIngame.Add(false);
        }

        for (int i = 0; i < completedPanelButtons.Count; i++)
        {
            buttonHoverCompletedPanel.Add(false);
        }

        // this one would normally be inside the loop above, but since it has no inGameButtons I gotta do add it seperately
        buttonHoverDialogue.Add(false);

        // hides the exampleGingerbread
        exampleGingerbread.transform.localScale = new Vector3(0f, 0f, 0f);

        // these for loops add a method call to the button that's clicked, this is needed because the level id to play must be defined whenever the player clicks on a level
        playAgainButtons[0].onClick.AddListener(() => playLevel(currentlyPlaying, currentlyPlayingCode));
        playAgainButtons[1].onClick.AddListener(() => playLevel(currentlyPlaying, currentlyPlayingCode));

        if (PlayerPrefs.HasKey("muted") && PlayerPrefs.GetInt("muted") == 1)
        {
            muted = true;
            menuButtons[5].GetComponent<Image>().sprite = volumeOff;
        }
        else
        {
            // plays Christmas music
            music.Play();
        }

        // after 14 levels have been unlocked the custom levels and the level editor get unlocked, and after 28 the developer level
        unlockSpecialModes();

        // deactivates any desktop features and shows the warning
        if (browserVersion)
        {
            menuButtons[0].gameObject.SetActive(false);
            // Moves the mute button 200 menu pixels to the left, scaled to the screen, so it fills
            // the slot of the hidden quit button.
            menuButtons[5].GetComponent<Image>().transform.position = new Vector3(menuButtons[5].GetComponent<Image>().transform.position.x - 200 * gamePanel.transform.localScale.x, menuButtons[5].GetComponent<Image>().transform.position.y, 0f);
        }
        else
        {
            browserWarning.gameObject.SetActive(false);
            browserWarningRed.gameObject.SetActive(false);
        }

        if (mobileVersion)
        {
            dialogues[3] = "To cut a gingerbread out of the mass, hover one of your fingers over the mass and tap the Cut Out button with another one.";
            dialogues[4] = "You can also rotate the gingerbread by doing the same thing except clicking the Rotate button instead of the Cut Out one.";
        }

        // Stored so each tutorial can reset the dialogue panel after the end animation has slid it
        // off to the right.
        dialoguePanelPosition = dialoguePanel.transform.position;
    }

    // FixedUpdate is called at a fixed rate
    void FixedUpdate()
    {
        // The mouse must be converted to menu coordinates before placement and the other handlers
        // read mouseX and mouseY.
        setMousePosition();

        // handles time
        updateTime();

        // handles placement
        placementHandling();

        // handles transitions
        transitionHandling();

        // handles button animations
        buttonAnimationHandling();

        // Runs the completion-panel pop-in and the dialogue slide-out, one step per call.
        variousAnimationEffects();

        if (browserVersion)
        {
            // Rescales only when the browser window size changes between ticks. The string
            // concatenation is just a cheap way to compare both dimensions.
            if (previousDimensions != Screen.height.ToString() + "|" + Screen.width.ToString())
            {
                setResolution();
            }

            previousDimensions = Screen.height.ToString() + "|" + Screen.width.ToString();
        }

        // mobileCut sets this from a UI event. Clearing it at the end of every tick means one Cut
        // Out tap is used for at most one placement.
        cutClicked = false;
    }

    // handles the level panel, reads levelsUnlocked and makes sure that all the levels that have been unlocked are shown
    void updateLevelList()
    {
        // destroys all the buttons that have already been added
        while (menuButtonsAmount < menuButtons.Count)
        {
            // removes the buttons from the screen
            menuButtons[menuButtonsAmount].gameObject.SetActive(false);

            // destroys the buttons
            DestroyImmediate(menuButtons[menuButtonsAmount].gameObject);

            // calls the remove function, at this list index that we validated again in the loop - making sure that only the important buttons are left in the list, making it easy to iterate through just the new buttons
            menuButtons.RemoveAt(menuButtonsAmount);
            // Removing one flag and adding one back keeps buttonHoverMenu the same length. The 28
            // rebuilt buttons reuse those trailing flags.
            buttonHoverMenu.RemoveAt(menuButtonsAmount);
            buttonHoverMenu.Add(false);
        }

        // recreates the button panel - max levels is 28, its only possible with 27 but the game would now know the difference between 27 and 28, therefore there is a main menu button visible if the player has unlocked the 28th level 
        for (int j = 0; j < 4; j++)
        {
            // id = j * 7 + i + 1, so the buttons run 1 to 7 along the first row down to 22 to 28
            // on the last.
            for (int i = 0; i < 7; i++)
            {
                // instantiates, or adds a new button
                Button newButton = Instantiate(exampleLevelButton);

                // parents it to the levelsPanel
                newButton.transform.SetParent(levelsPanel.transform, false);

                // sets its position, keeping the gamePanel.transform.localScale.x in mind, while also setting the z pos to 0F, it is a Vector3 and not a Vector2 for this reason
                newButton.transform.position = new Vector3(newButton.transform.position.x + 175 * i * gamePanel.transform.localScale.x, newButton.transform.position.y - 175 * j * gamePanel.transform.localScale.x, 0F);

                // adds this button to the list, this way menus remains to have a list of all the menu buttons
                menuButtons.Add(newButton);

                // id of this exact level
                int id = j * 7 + i + 1;

                // sets the color depending on whatever level it is
                if (id % 7 != 0 && (id + 2) % 7 != 0 && (id + 4) % 7 != 0 && (id + 6) % 7 != 0)
                {
                    newButton.GetComponent<Image>().sprite = green_24x24;
                }

                // unlocked levels get their number and a click listener, locked ones get their padlock resized
                if (levelsUnlocked >= id)
                {
                    // displays the level number
                    newButton.transform.GetChild(0).gameObject.GetComponent<Text>().text = id.ToString();

                    // plays this level when clicked
                    newButton.onClick.AddListener(() => playLevel(id, levelCodes[id - 1]));
                }
                else
                {
                    // resizes the padlock icon
                    newButton.transform.GetChild(1).gameObject.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(48.75f, 65.0f);
                }
            }
        }
    }

    // changes the size of everything depending on the display resolution
    void setResolution()
    {
        // basic camera orthographical size is 5f, the menu is 1080 pixels in height so Screen.height / gamePanel.transform.localScale.x must equal to 216 for the full screen camera to be used
        mainCamera.orthographicSize = 5f;

        // Integer division. If the screen is at least as tall as 16:9 in proportion, the width
        // limits the scale. For example, 1920x1200 gives 133 >= 120, so the scale is 1920/1920 =
        // 1.
        if (Screen.height / 9 >= Screen.width / 16)
        {
            menuPanel.transform.localScale = new Vector3(Screen.width / 1920.0f, Screen.width / 1920.0f, 0);

            // sets orthographic size to a bigger number if it needs to preventing the background from ever cutting off the screen
            while (Screen.height / 9 >= Screen.width * mainCamera.orthographicSize / 5f / 16)
            {
                // Grows the camera in 0.01 steps until the height test fails, so on tall screens
                // the background still covers the full height.
                mainCamera.orthographicSize += 0.01f;
            }
        }
        else
        {
            menuPanel.transform.localScale = new Vector3(Screen.height / 1080.0f, Screen.height / 1080.0f, 0);
        }

        // The game and transition panels copy the menu's scale and position. All later layout
        // maths multiplies by gamePanel.transform.localScale.x.
        gamePanel.transform.position = menuPanel.transform.position;
        gamePanel.transform.localScale = menuPanel.transform.localScale;

        transitionPanel.transform.position = menuPanel.transform.position;
        transitionPanel.transform.localScale = menuPanel.transform.localScale;
    }

    // handles time that already passed
    void updateTime()
    {
        // if the player is playing a level then we add up 1/100ths of a second
        if (place == 1)
        {
            // Starting from 50, one tick of time takes 51 calls: the reset call plus 50
            // decrements.
            if (tillTimeChange == 0)
            {
                tillTimeChange = 50;
                time++;
            }
            else
            {
                tillTimeChange--;
            }
        }
    }

    // changes the gingerbread shape based on the rotation
    // 0 - 0/360 degrees
    // 1 - 90 degrees
    // 2 - 180 degrees
    // 3 - 270 degrees
    // if the player is using a mobile version then this method gets called, but doesn't change the shape
    List<int> handleRotation(List<int> originalList)
    {
        // Rotation steps only on the press edge of the right button, using the previous tick's
        // state. On mobile, only mobileRotate changes rotation.
        if (Input.GetMouseButton(1) && !rightPreviouslyHeld && !mobileVersion)
        {
            rotation++;
            if (rotation == 4)
            {
                rotation = 0;
            }
        }

        if (Input.GetMouseButton(1))
        {
            rightPreviouslyHeld = true;
        }
        else
        {
            rightPreviouslyHeld = false;
        }

        // if there is no rotation just stop
        if (rotation == 0)
        {
            // This returns the same list object as gingerbreads[...], so callers must not modify
            // it.
            return originalList;
        }

        // defines newList, and adds the data from originalList to newList because setting newList = originalList somehow updates the originalList too
        List<int> newList = new List<int>();

        // The copy keeps the stored shape unrotated. Rotation is always re-applied to the original
        // offsets.
        foreach (int i in originalList)
        {
            newList.Add(i);
        }

        for (int i = 0; i < rotation; i++)
        {
            // Each pass maps (x, y) to (-y, x), a 90 degree turn. For example, (1,0) becomes (0,1)
            // after one pass and (-1,0) after two.
            for (int j = 0; j < newList.Count; j += 2)
            {
                // the actual rotation process 90 degrees
                int x = newList[j];
                int y = newList[j + 1];

                newList[j + 1] = x;
                newList[j] = y * -1;
            }
        }

        return newList;
        
    }

    // handles gingerbread placements based on the mouse position, variable named mouseX/Y
    void placementHandling()
    {
        // only checks if the mouse is inside of the mass stuff, otherwise we remove selection
        if (mouseX > 480 && mouseX < 1440 && mouseY > 60 && mouseY < 1020 && place == 1)
        {
            // only works if there is at least one of that gingerbread left
            if (currentlyPlaying == -1 || (gingerbreadAmounts[selectedGingerbread] > 0))
            {
                // some buttons that have been pressed didn't get updated to be not pressed, so we need to check if the mouse is is actually pressed
                if (!mobileVersion || (mobileVersion && Input.GetMouseButton(0)))
                {
                    // the x position in the grid, [this number, 0]
                    int x = (int)Mathf.Floor((mouseX - 480) / unit);

                    // the y position in the grid, [0, this number]
                    int y = massSize - 1 - (int)Mathf.Floor((mouseY - 60) / unit);


                    // these are the tiles that the player is currently selecting and will be cut
                    List<int> tilesCut = new List<int>();

                    // these are the tiles that will be selected depending, based on the gingerbread selection
                    List<int> tilesSelected = new List<int>();

                    // defines the selected gingerbread
                    List<int> data = new List<int>();

                    // at the level editor the player must be able to place any blocks, desktop version has the advantage to use right click to rotate, in mobile you just do nothing
                    if (currentlyPlaying == -1)
                    {
                        // 0, 0 -> no offset if no boundaries are found
                        for (int i = 0; i < 2; i++)
                        {
                            data.Add(0);
                        }
                    }
                    else
                    {
                        // handles rotation based on the rotation variable
                        data = handleRotation(gingerbreads[selectedGingerbread]);
                    }

                    // iterates through all of the previously selected tiles and makes then not selected
                    int index = 0;
                    // Restores last tick's highlight before computing the new one, so tiles only
                    // look highlighted while they are under the cursor.
                    foreach (Image i in previouslySelected)
                    {
                        i.GetComponent<Image>().color = previousColors[index];
                        index++;
                    }

                    // clears them and resets them
                    previouslySelected.Clear();
                    previousColors.Clear();

                    bool squareCollided = false;

                    // processes the boundaries of one gingerbread, this can be done in very few lines as all the math with position of the tiles relative to the middle mass is definable
                    for (int i = 0; i < data.Count; i += 2)
                    {
                        // position in the tile list
                        int position = x + y * massSize + data[i] + data[i + 1] * massSize;

                        // ensures the tile is inside of the mass
                        if (position >= 0 && position < Mathf.Pow(massSize, 2))
                        {
                            // the tile must be in the same row as the gingerbread part, otherwise the selection went over the left or right edge of the mass
                            if (position / massSize != y + data[i + 1])
                            {
                                squareCollided = true;
                            }
                            else
                            {
                                // stores previous color to then revert to that when the player is not pointing at those tiles
                                previouslySelected.Add(tiles[position]);
                                previousColors.Add(tiles[position].GetComponent<Image>().color);

                                // checks if any of the tiles have been cut already, that way we prevent false pixels and make a red selection
                                if (tiles[position].GetComponent<Image>().color == new Color(0f, 0f, 0f, 0f))
                                {
                                    squareCollided = true;

                                    tiles[position].GetComponent<Image>().color = new Color(1f, 0f, 0f, .66f);
                                }
                                else
                                {
                                    // adds up to tilesCut if the player is about to cut that tile
                                    if (((Input.GetMouseButton(0) && !previouslyHeld && !mobileVersion) || (cutClicked && mobileVersion) || (mobileVersion && currentlyPlaying == -1) || (Input.GetMouseButton(0) && currentlyPlaying == -1)) && !squareCollided)
                                    {
                                        // removes all the tiles that the player is cutting
                                        tilesCut.Add(position);
                                    }

                                    // adds in the position in the tile list to the tilesSelected array
                                    tilesSelected.Add(position);
                                }
                            }
                        }
                        else
                        {
                            // other outcome - the gingerbread is outside the mass
                            squareCollided = true;
                        }
                    }

                    // makes sure that there are no gingerbread collisions
                    if (!squareCollided)
                    {
                        // cuts the gingerbread out, unless it's the level editor there must be at least one of that gingerbread left
                        if (((Input.GetMouseButton(0) && !previouslyHeld && !mobileVersion) || (cutClicked && mobileVersion) || (mobileVersion && currentlyPlaying == -1 && !previouslyHeld)) && (currentlyPlaying == -1 || gingerbreadAmounts[selectedGingerbread] > 0))
                        {
                            // plays a click sound if the game is not muted
                            if (!muted)
                            {
                                clickSound.Play();
                            }

                            // cuts out the tiles
                            for (int i = 0; i < tilesCut.Count; i++)
                            {
                                // Alpha 0 both hides the tile and marks it as cut for later
                                // collision checks.
                                tiles[tilesCut[i]].GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);

                                // the percentage calculation is done by dividing the amount of tiles left by the total amount of tiles
                                tilesLeft--;
                            }

                            // clears selection as the tiles aren't in that color anymore
                            previouslySelected.Clear();
                            previousColors.Clear();

                            // also unless it's the level editor it will remove this specific gingerbread amount by one, because we've just now used it
                            if (currentlyPlaying != -1 && currentlyPlaying != 29)
                            {
                                // this only happens if the main level is not the developer segment, as that level has unlimited amounts of gingerbreads
                                gingerbreadAmounts[selectedGingerbread]--;
                            }
                            
                            // adds to the code that will represent the gingerbread (this is used for the level editor only)
                            gingerbreadPositions.Add(x - massSize / 2);
                            gingerbreadPositions.Add(y - massSize / 2);

                            // updates the gingerbread panel
                            updateGingerbreadPanel(0);
                        }
                        else
                        {
                            // colors appropriate tiles white (from red or transparent)
                            for (int i = 0; i < tilesSelected.Count; i++)
                            {
                                tiles[tilesSelected[i]].GetComponent<Image>().color = new Color(1f, 1f, 1f);
                            }
                        }

                        // updates the percentage of the completion
                        updatePercentage();
                    }
                    else
                    {
                        // colors tiles red
                        for (int i = 0; i < tilesSelected.Count; i++)
                        {
                            tiles[tilesSelected[i]].GetComponent<Image>().color = new Color(1f, 0.4f, 0.4f);
                        }
                    }
                    
                    // Marks that a highlight is on screen, so the branch below will restore it
                    // once the cursor leaves the mass.
                    removedSelection = false;
                    return;
                }
            }
        }

        // Reached when the cursor is off the mass or no pieces are left. The highlight is restored
        // once, here.
        if (place == 1 && !removedSelection)
        {
            // only a small part of the screen is needed instead of the whole width since the width is rarely in picture, as most of the screens are wider than the background ones
            if ((!mobileVersion || (mobileVersion && (mouseX <= 1470 || mouseX >= 1890 || mouseY <= 840 || mouseY >= 970)) || (mobileVersion && currentlyPlaying == -1)))
            {
                removedSelection = true;

                // iterates through all of the previously selected tiles and makes then not selected
                int index = 0;
                foreach (Image i in previouslySelected)
                {
                    i.GetComponent<Image>().color = previousColors[index];
                    index++;
                }
            }
        }
    }

    // removes all the level tiles prefabs and then draws the level based on the new level code, also sets up normal variables for the level
    public void playLevel(int levelId, string levelCode)
    {

        if (!muted)
        {
            clickSound.Play();
        }

        // Tiles from the previous level are destroyed before new ones are built. The selection
        // lists are replaced because they point to the destroyed tiles.
        for (int i = 0; i < tiles.Count; i++)
        {
            DestroyImmediate(tiles[i].gameObject);
        }

        tiles = new List<Image>();
        previouslySelected = new List<Image>();
        previousColors = new List<Color>();

        int numbersIter = 0;

        // reads size from the level code
        string size = "";

        // Parses the leading "[size]|" of the code. numbersIter then points just past the '|',
        // where the first gingerbread begins.
        while (levelCode[numbersIter] != '|')
        {
            size += levelCode[numbersIter];

            numbersIter++;
        }

        massSize = int.Parse(size);
        numbersIter++;

        // sets the unit
        unit = (int)tilesPanel.GetComponent<Image>().rectTransform.sizeDelta.x / massSize;

        for (int j = 0; j < massSize; j++)
        {
            for (int i = 0; i < massSize; i++)
            {
                // instantiates a new tile
                Image newTile = Instantiate(exampleTile);

                // parents that tile to the tilesPanel
                newTile.transform.SetParent(tilesPanel.transform, false);

                // sets its position depending on its column and row
                newTile.transform.position = new Vector3(newTile.transform.position.x + (unit * i + unit * 0.5f) * gamePanel.transform.localScale.x, newTile.transform.position.y - (unit * j + unit * 0.5f) * gamePanel.transform.localScale.x, 0f);

                // sets the size of the tile to be equal to the unit, as the tile size is actually 8x8
                newTile.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(unit, unit);

                // tiles alternate between two colors in a checkerboard pattern
                if ((i % 2 == 0 && j % 2 == 0) || (i % 2 == 1 && j % 2 == 1))
                {
                    newTile.GetComponent<Image>().color = new Color(0.95f, 0.837f, 0.65f);
                }
                else
                {
                    newTile.GetComponent<Image>().color = new Color(0.95f, 0.824f, 0.573f);
                }

                // adds the tile to the tiles list
                tiles.Add(newTile);
            }
        }

        // resets the scale and hover state of the ingame buttons
        for (int i = 0; i < ingameButtons.Count; i++)
        {
            ingameButtons[i].transform.localScale = new Vector3(1f, 1f, 1f);
            buttonHoverIngame[i] = false;
        }

        // Sets place to 1 right away. The level tutorial below overrides it to 3.
        startTransition(1);

        time = 0;
        currentlyPlaying = levelId;
        currentlyPlayingCode = levelCode;

        tillTimeChange = 50;
        // The click that started the level is treated as already held, so it cannot also cut a
        // shape on the first tick.
        previouslyHeld = true;

        // For example, massSize 6 gives 36 tiles to cut.
        tilesTotal = (int)Mathf.Pow(massSize, 2);
        tilesLeft = tilesTotal;

        // the first gingerbread is selected
        selectedGingerbread = 0;

        // rotation is reset back to 0 as new gingerbreads are being displayed
        rotation = 0;

        updatePercentage();
        
        // this function also defines all the other gingerbread buttons
        loadGingerbreadPanel(levelId, numbersIter, levelCode);

        // Only level 1 shows the level tutorial, starting at dialogues[0].
        if (levelId == 1)
        {
            place = 3;
            // starts the tutorial dialogue
            dialogueId = 0;
            dialoguePanel.SetActive(true);
            dialoguePanel.transform.position = dialoguePanelPosition;
            dialogueText.text = dialogues[0];

        }
        else
        {
            dialoguePanel.SetActive(false);
        }

        // removes all the listeners
        restartButton.onClick.RemoveAllListeners();

        if (levelId == -1)
        {
            // editor main buttons adjustments
            restartButton.onClick.AddListener(() => newMassEditor(true));
            restartButton.transform.GetChild(0).GetComponent<Text>().text = "New";

            // clears the percentage text
            percentageText.GetComponent<TextMeshProUGUI>().text = "";
            percentageTextShade.GetComponent<TextMeshProUGUI>().text = "";

            // needed to preset extra data
            newMassEditor(false);

            // disables the cut out and rotate buttons when at the level editor
            cutOutButton.gameObject.SetActive(false);
            rotateButton.gameObject.SetActive(false);

            // enables editor panel
            editorPanel.SetActive(true);

            // sets initial sizeInput (amount is already defined in newMassEditor) and out input values
            sizeInput.GetComponent<TMP_InputField>().text = "10";
            codeInput.GetComponent<TMP_InputField>().text = "";

            // basic level editor tutorial
            if (!PlayerPrefs.HasKey("playedTutorial") || PlayerPrefs.GetInt("playedTutorial") == 0)
            {
                editorTutorial(false);
            }
        }
        else
        {
            // other levels
            restartButton.onClick.AddListener(() => playLevel(currentlyPlaying, currentlyPlayingCode));
            restartButton.transform.GetChild(0).GetComponent<Text>().text = "Restart";

            // disables the editor panel
            editorPanel.SetActive(false);

            // enables/disables mobile buttons based on the platform
            if (mobileVersion)
            {
                cutOutButton.gameObject.SetActive(true);
                rotateButton.gameObject.SetActive(true);
            }
            else
            {
                cutOutButton.gameObject.SetActive(false);
                rotateButton.gameObject.SetActive(false);
            }
        }
    }

    // shows the level editor tutorial
    public void editorTutorial(bool click)
    {
        // Called with false on the automatic first display, so no click sound plays then.
        if (click && muted == false)
        {
            clickSound.Play();
        }

        place = 3;
        dialogueId = 9;

        dialoguePanel.SetActive(true);
        dialoguePanel.transform.position = dialoguePanelPosition;
        dialogueText.text = dialogues[9];

        PlayerPrefs.SetInt("playedTutorial", 1);
    }

    // resets to gingerbread to mass
    void newMassEditor(bool sound)
    {
        // plays a click sound if requested
        if (sound && !muted)
        {
            clickSound.Play();
        }
        
        amountInput.GetComponent<TMP_InputField>().text = "10";
        nameInput.GetComponent<TMP_InputField>().text = "Example name";

        for (int i = 0; i < tiles.Count; i++)
        {
            // In the 9x9 editor mass, index 40 is row 4, column 4, the centre tile. It starts cut
            // to match the 0,0 pair seeded below.
            if (i == 40)
            {
                // makes one of the tiles transparent
                tiles[i].GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
            }
            else
            {
                // resets color of all the tiles
                if (i % 2 == 0)
                {
                    tiles[i].GetComponent<Image>().color = new Color(0.95f, 0.837f, 0.65f);
                }
                else
                {
                    tiles[i].GetComponent<Image>().color = new Color(0.95f, 0.824f, 0.573f);
                }
            }
        }

        // The seeded 0,0 is the centre tile. addGingerbread treats a count of exactly 2 as nothing
        // drawn.
        gingerbreadPositions = new List<int>();

        // forgets the selection, which would otherwise restore the colors of the old drawing
        previouslySelected.Clear();
        previousColors.Clear();

        for (int i = 0; i < 2; i++)
        {
            gingerbreadPositions.Add(0);
        }
    }

    // loads up the gingerbread panel
    void loadGingerbreadPanel(int levelId, int numbersIter, string levelCode)
    {
        // resets the gingerbreadButtons
        gingerbreadButtons = new List<Button>();

        // margin between gingerbread buttons, depending on how many are shown
        int[] backgroundMargin = new int[4]
        {
            0, 425, 340, 240
        };

        // y of the first gingerbread button
        int[] subtractHeight = new int[4]
        {
            360, 155, 20, 0
        };

        // The editor passes "", so the gingerbreads it has added so far are kept.
        if (levelCode != "")
        {
            // resets all the gingerbreads, if level code is defined
            gingerbreads = new List<List<int>>();
            gingerbreadAmounts = new List<int>();
            gingerbreadNames = new List<string>();
        }

        // makes no icons added
        addedIcons = false;

        // loads up gingerbread positions
        // level editor has no gingerbreads
        if (levelId != -1)
        {
            // associates a few lists with a gingerbread, so that we have a list of potential gingerbreads and their amounts
            while (levelCode[numbersIter] != '&' && levelId != -1)
            {
                // adds a new gingerbread
                while (levelCode[numbersIter] != '!')
                {                   
                    // uses a loop to read the positions to the end
                    List<int> positions = new List<int>();

                    // gets the position of the gingerbread
                    while (levelCode[numbersIter] != ';')
                    {
                        // reads one number of the position
                        string position = "";

                        while (levelCode[numbersIter] != '|')
                        {
                            position += levelCode[numbersIter];
                            numbersIter++;
                        }

                        // int.Parse accepts the leading '-' of negative offsets such as "-1".
                        positions.Add(int.Parse(position));

                        // skips the '|' character
                        numbersIter++;
                    }

                    // saves the gingerbread to the list
                    gingerbreads.Add(positions);

                    // Skips the ';' that ends the position list.
                    numbersIter++;

                    // reads the amount
                    string amount = "";

                    // loads up the amount of how many of these gingerbreads can be placed on the mass 
                    while (levelCode[numbersIter] != ';')
                    {
                        amount += levelCode[numbersIter];

                        numbersIter++;
                    }

                    // appends the amount to the gingerbreadAmounts list
                    gingerbreadAmounts.Add(int.Parse(amount));

                    numbersIter++;

                    // reads the name
                    string name = "";

                    // looks for the end of the name
                    while (levelCode[numbersIter] != ';')
                    {
                        name += levelCode[numbersIter];

                        numbersIter++;
                    }

                    // Skips the ';' after the name. The '!' is then seen by the enclosing while.
                    numbersIter++;

                    // appends the name to the gingerbreadNames list
                    gingerbreadNames.Add(name);
                }

                // skips the '!' character
                numbersIter++;
            }
        }

        // resets gingerbread scroll so that the very first gingerbread is displayed, not the 5th one or whichever
        gingerbreadScroll = 0;

        // destroys all the buttons that have already been added
        while (inGameButtonsAmount < ingameButtons.Count)
        {
            // removes the buttons from the screen
            ingameButtons[inGameButtonsAmount].gameObject.SetActive(false);

            // destroys the buttons
            DestroyImmediate(ingameButtons[inGameButtonsAmount].gameObject);

            // calls the remove function, at this list index that we validated again in the loop - making sure that only the important buttons are left in the list, making it easy to iterate through just the new buttons
            ingameButtons.RemoveAt(inGameButtonsAmount);
            buttonHoverIngame.RemoveAt(inGameButtonsAmount);
        }

        int canAdd;

        // At most 4 buttons exist. The others are reached by scrolling, which shifts which
        // gingerbread each button shows.
        if (gingerbreads.Count > 4)
        {
            canAdd = 4;
        }
        else
        {
            canAdd = gingerbreads.Count;
        }

        // adds the new buttons
        for (int i = 0; i < canAdd; i++)
        {
            // this part is very similar to playing the level

            // instantiates the button
            Button newIngameButton = Instantiate(exampleGingerbread);

            // parents it to the panel
            newIngameButton.transform.SetParent(gingerbreadsPanel.transform, false);

            // sets the position of it
            newIngameButton.transform.position = new Vector3(newIngameButton.transform.position.x, newIngameButton.transform.position.y - ((subtractHeight[canAdd - 1] + i * backgroundMargin[canAdd - 1]) * gamePanel.transform.localScale.x), 0f);

            // makes the new gingerbread button visible
            newIngameButton.transform.localScale = new Vector3(1f, 1f, 1f);

            // index of this button, captured by the listener
            int x = i;

            if (levelId != -1)
            {
                // prevents this for loop from messing up as the editor doesn't need these listeners, but some are still appended if done when levelId == -1
                newIngameButton.onClick.AddListener(() => selectGingerbread(x));
            }

            ingameButtons.Add(newIngameButton);

            // makes the button a part of the gingerbreadButtons list
            gingerbreadButtons.Add(newIngameButton);

            // Keeps buttonHoverIngame the same length as ingameButtons.
            buttonHoverIngame.Add(false);
        }

        updateGingerbreadPanel(0);
    }

    // scrolls through the gingerbread menu
    public void updateGingerbreadPanel(int change)
    {
        // change is +1 or -1 from the arrow buttons and 0 for refreshes. Refreshes do not play a
        // sound and do not force the icons to be rebuilt.
        gingerbreadScroll += change;

        if (change != 0)
        {
            addedIcons = false;

            // doesn't play when the class is run as a start up function
            if (!muted)
            {
                clickSound.Play();
            }
        }

        // shows the arrows that define whether or not to go back a gingerbread or forward a gingerbread, just changes the size of the button to 0f if the button shouldn't be shown
        if (gingerbreadScroll == 0 || gingerbreads.Count == 0)
        {
            arrowUp.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(0f, 0f);
        }
        else
        {
            arrowUp.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(160f, 45f);
        }

        // The down arrow shows while more than 4 gingerbreads remain from the scroll position. For
        // example, with 6 gingerbreads it shows at scroll 0 and 1.
        if (gingerbreads.Count > 4 && gingerbreads.Count - gingerbreadScroll > 4 && gingerbreads.Count != 0)
        {
            arrowDown.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(160f, 45f);
        }
        else
        {
            arrowDown.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(0f, 0f);
        }

        // true if the icons must be redrawn
        bool redrawIcons = !addedIcons;

        // makes sure the gingerbreads aren't added multiple times
        addedIcons = true;

        // if the icons must be redrawn -> removes all iconPixels
        if (redrawIcons)
        {
            foreach (Image i in iconPixels)
            {
                DestroyImmediate(i.gameObject);
            }

            // resets the list too
            iconPixels = new List<Image>();
        }

        for (int i = 0; i < gingerbreadButtons.Count; i++)
        {
            // adds the white text with an amount and name
            gingerbreadButtons[i].transform.GetChild(0).gameObject.GetComponent<Text>().text = gingerbreadAmounts[i + gingerbreadScroll].ToString();
            gingerbreadButtons[i].transform.GetChild(1).gameObject.GetComponent<Text>().text = gingerbreadNames[i + gingerbreadScroll];

            // alternates the colors
            if ((i % 2 == 1 && gingerbreadScroll % 2 == 0) || (i % 2 == 0 && gingerbreadScroll % 2 == 1))
            {
                gingerbreadButtons[i].GetComponent<Image>().sprite = greenGingerbreadBackground;
            }
            else
            {
                gingerbreadButtons[i].GetComponent<Image>().sprite = redGingerbreadBackground;
            }

            // displays a shadow arrow only on the selected gingerbread
            if ((selectedGingerbread - gingerbreadScroll) == i && currentlyPlaying != -1)
            {
                gingerbreadButtons[i].transform.GetChild(3).gameObject.SetActive(true);
            }
            else
            {
                gingerbreadButtons[i].transform.GetChild(3).gameObject.SetActive(false);
            }

            // adds in the gingerbread icon
            if (redrawIcons)
            {
                // The bounds start at 0, so the centre 0,0 is always inside the box even if no
                // tile sits there.
                int minX = 0;
                int maxX = 0;

                int minY = 0;
                int maxY = 0;

                // reads thorugh all the spaces that the gingerbread takes
                for (int j = 0; j < gingerbreads[i + gingerbreadScroll].Count; j += 2)
                {
                    // even indexes are x positions
                    if (gingerbreads[i + gingerbreadScroll][j] < minX)
                    {
                        // new minimum x position
                        minX = gingerbreads[i + gingerbreadScroll][j];
                    }
                    else if (gingerbreads[i + gingerbreadScroll][j] > maxX)
                    {
                        // new maximum x position
                        maxX = gingerbreads[i + gingerbreadScroll][j];
                    }

                    if (gingerbreads[i + gingerbreadScroll][j + 1] < minY)
                    {
                        // new minimum y position
                        minY = gingerbreads[i + gingerbreadScroll][j + 1];
                    }
                    else if (gingerbreads[i + gingerbreadScroll][j + 1] > maxY)
                    {
                        // new maximum y position
                        maxY = gingerbreads[i + gingerbreadScroll][j + 1];
                    }
                }
 
                // determines print size, this will print 1 blank space on each side and give a whole number amount of spaces in total -> sets the area in which the pictures should be printed
                int lengthX = (minX * -1) + maxX + 1;
                int lengthY = (minY * -1) + maxY + 1;

                int length = 0;

                // determines length of the overall picture - plus added spaces might be 1
                int borderAdderX = 0;
                int borderAdderY = 0;

                int offsetY = 0;

                // The icon is a square grid of length x length cells, with the side equal to the
                // larger dimension. The shorter side may be shifted by half a cell when the two
                // differ in parity.
                if (lengthX > lengthY)
                {
                    length = lengthX;

                    // moving y by 1 is important when lengthX and lengthY don't match in evenness
                    if ((lengthX - lengthY) % 2 == 1 && lengthY != 1)
                    {
                        // we move it down or up by one, the sign of the move depends on lengthY's evenness
                        if (lengthY % 2 != 0)
                        {
                            borderAdderY = -1;
                        }
                        else
                        {
                            borderAdderY = 1;
                        }
                    }

                }
                else
                {
                    // this is the exact same as the code above
                    length = lengthY;

                    if (lengthY > lengthX && (lengthY - lengthX) % 2 == 1 && lengthX != 1)
                    {
                        if (lengthX % 2 != 0)
                        {
                            borderAdderX = -1;
                        }
                        else
                        {
                            borderAdderX = 1;
                        }
                    }
                }

                // A one-row shape of even width gets a half-cell vertical shift as well.
                if (lengthY == 1 && lengthX % 2 == 0)
                {
                    borderAdderY = 1;
                }

                // fixes an edge case when the length is even and half of it is odd
                if (length % 2 == 0 && ((length / 2) % 2 == 1))
                {
                    offsetY = 1;
                }

                for (int j = 0; j < length; j++)
                {
                    for (int k = 0; k < length; k++)
                    {
                        // instantiates a new icon pixel
                        Image newPixel = Instantiate(examplePixel);

                        // gets the icon graphic object
                        GameObject iconGraphicObject = gingerbreadButtons[i].transform.GetChild(2).gameObject;

                        newPixel.transform.SetParent(iconGraphicObject.transform, false);

                        // adds it to the list
                        iconPixels.Add(newPixel);

                        // sets its size to whatever is most applicable, as there are variable amounts of icon pixels
                        int iconSize = (int)iconGraphicObject.GetComponent<Image>().rectTransform.sizeDelta.x;

                        // Integer division. For example, a 120 px icon with length 3 gives 40 px
                        // cells.
                        newPixel.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(iconSize / length, iconSize / length);

                        // adds the in-between height - the full icon size) / 2 - half of the picture - height of one pixel * count of the pixel - one little pixel import
                        newPixel.transform.position = new Vector3(newPixel.transform.position.x - ((iconSize / 2) - iconSize / length / 2 - (iconSize / length * j) - iconSize / length * borderAdderX / 2) * gamePanel.transform.localScale.x, newPixel.transform.position.y + ((iconSize / 2) - iconSize / length / 2 - (iconSize / length * k) - iconSize / length * borderAdderY / 2) * gamePanel.transform.localScale.x, 1f); 

                        bool makeGray = true;

                        for (int x = 0; x < gingerbreads[i + gingerbreadScroll].Count; x += 2)
                        {
                            // hides all the iconPixels that should be hidden -> ones that have a corresponding gingerbread tile
                            if (gingerbreads[i + gingerbreadScroll][x] == j - length / 2 + offsetY && gingerbreads[i + gingerbreadScroll][x + 1] == k - length / 2 + offsetY)
                            {
                                makeGray = false;

                                break;
                            }
                        }

                        if (makeGray)
                        {
                            // makes all icon pixels be transparent
                            newPixel.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                        }
                    }
                }
            }
        }
    }

    // handles choices a player has made - if he/she clicks a gingerbread out of 4 (these are gingerbreadScroll + buttonId - because the gingerbreadscroll - number of gingerbreads before the current one, and buttonId is the button on the list)
    public void selectGingerbread(int buttonId)
    {
        // Converts the visible button index into the gingerbread index.
        selectedGingerbread = buttonId + gingerbreadScroll;
        // Rotation always resets, so a new selection starts unrotated.
        rotation = 0;

        if (!muted)
        {
            clickSound.Play();
        }

        updateGingerbreadPanel(0);
    }

    // places and changes the percentage
    void updatePercentage()
    {
        if (currentlyPlaying != -1)
        {
            // Integer truncation. For example, 9 of 36 tiles left gives 100 - 25 = 75%.
            int percent = 100 - (int)((((float)tilesLeft / tilesTotal) * 100));

            percentageText.GetComponent<TextMeshProUGUI>().text = percent.ToString() + "%";
            percentageTextShade.GetComponent<TextMeshProUGUI>().text = percent.ToString() + "%";

            if (tilesLeft == 0)
            {
                // level completed panel, make it appear + animate it
                levelCompletedPanel.SetActive(true);
                levelCompletedPanel.transform.localScale = new Vector3(0f, 0f, 1f);
                // The panel grows from scale 0 over 25 ticks in variousAnimationEffects.
                completionAnimationFrame = 25;

                // the player is now in the level completed panel
                place = 2;

                // unlocks next level if needed
                if (levelsUnlocked == currentlyPlaying)
                {
                    levelsUnlocked++;
                    
                    unlockSpecialModes();

                    PlayerPrefs.SetInt("levelsUnlocked", levelsUnlocked);

                    updateLevelList();
                }

                // Level n's next button loads levelCodes[n], which is level n + 1 because ids are
                // 1-based. This is why the range stops at 27.
                if (currentlyPlaying >= 1 && currentlyPlaying <= 27)
                {
                    // enables next level button
                    levelCompletedPanel.transform.GetChild(2).gameObject.SetActive(true);
                    levelCompletedPanel.transform.GetChild(3).gameObject.SetActive(false);

                    // sets onclick event for the next level button
                    nextLevelButton.onClick.RemoveAllListeners();
                    nextLevelButton.onClick.AddListener(() => playLevel(currentlyPlaying + 1, levelCodes[currentlyPlaying])); 
                }
                else
                {
                    // enables extra dev level button
                    levelCompletedPanel.transform.GetChild(2).gameObject.SetActive(false);
                    levelCompletedPanel.transform.GetChild(3).gameObject.SetActive(true);
                }
            }
        }
    }

    // handles various animations
    void variousAnimationEffects()
    {
        if (completionAnimationFrame != 0)
        {
            // 25 frames in total
            levelCompletedPanel.transform.localScale = new Vector3((25 - completionAnimationFrame) * 0.05f, (25 - completionAnimationFrame) * 0.05f, 1f);

            completionAnimationFrame--;
        }

        if (dialogueEndAnimationFrame != 0)
        {
            // animates the dialogue to the right and actually disables it if the frame has ended
            dialoguePanel.transform.position = new Vector3(dialoguePanel.transform.position.x + (50 * gamePanel.transform.localScale.x), dialoguePanel.transform.position.y, 0);

            dialogueEndAnimationFrame--;

            // The panel is deactivated only after it has moved off screen.
            if (dialogueEndAnimationFrame == 0)
            {
                dialoguePanel.SetActive(false);
            }
        }
    }

    // every time we transition between menuPanel and gamePanel (the panelId tells which one we want to be shown, gamePanel - 1 and menuPanel - 0)
    public void startTransition(int panelId)
    {
        // panel to be activated
        place = panelId;

        // enables the transition panel
        transitionFrame = 30;
        transitionPanel.SetActive(true);

        transitionPanel.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);

        // disables load custom level button and the input if we go back to the main menu
        if (panelId == 0)
        {
            loadCustomLevelPanel.SetActive(false);
            loadCustomLevelButton.gameObject.SetActive(true);

            if (!muted)
            {
                clickSound.Play();
            }
        }
        else
        {
            levelCompletedPanel.SetActive(false);
        }
    }

    // handles the fading transition between the panels
    void transitionHandling()
    {
        // if the transitionFrame variable is not -1, as in not set to the static value, we animate the transition
        if (transitionFrame >= 0)
        {

            // fades one panel out
            if (transitionFrame <= 30 && transitionFrame > 15)
            {
                // Frames 30 down to 16 raise alpha toward opaque. For example, frame 20 gives 1 -
                // 5/15 = 0.67.
                transitionPanel.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f - ((transitionFrame - 15) / 15f));
            }
            else
            {
                // at the end of the transition swaps the panels
                if (transitionFrame == 15)
                {
                    // we swap the panels that we want to show, and those that we want to hide
                    if (place == 0)
                    {
                        gamePanel.SetActive(false);
                        menuPanel.SetActive(true);
                    }
                    else
                    {
                        menuPanel.SetActive(false);
                        gamePanel.SetActive(true);
                    }
                }
                
                // fades one panel into
                transitionPanel.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f - ((15 - transitionFrame) / 15f));
            }

            transitionFrame--;

            // remove transition panel after every cycle
            if (transitionFrame == 0)
            {
                transitionPanel.SetActive(false);
            }
        }
    }

    // handles the hover and click animations of the buttons
    void buttonAnimationHandling()
    {
        // defines the list of buttons which these lists should be looking at, this is important because otherwise the list wouldn't know which buttons to filter through
        List<Button> varyingList = new List<Button>();

        // list of booleans for the buttons
        List<bool> varyingHover = new List<bool>();

        // The list variables point at the real lists rather than copies, so changes to
        // varyingHover change the stored flags directly.
        switch (place)
        {
            case 0:
                // menu buttons list
                varyingList = menuButtons;
                varyingHover = buttonHoverMenu;
                break;
            case 1:
                // ingame buttons list
                varyingList = ingameButtons;
                varyingHover = buttonHoverIngame;
                break;
            case 2:
                // level completed panel buttons
                varyingList = completedPanelButtons;
                varyingHover = buttonHoverCompletedPanel;
                break;
            case 3:
                // dialogue panel buttons which is defined there as the okay button
                varyingList = new List<Button> { okayButton };
                varyingHover = buttonHoverDialogue;
                break;
        }

        // iterates through each button in the menuButtons
        for (int i = 0; i < varyingList.Count; i++)
        {
            // checks if the mouse is inside of the current button - as in between the button x - ((button sizeDeltaX / 2) * localScale) and the button x + ((button sizeDeltaX / 2) * localScale) pixels
            // and for the y the button y - ((button sizeDeltaY / 2) * localScale) and the button y + ((button sizeDeltaY / 2) * localScale) pixels 
            // also makes sure that on mobile clicked things are only looked after if the mouse is clicked
            if (Input.mousePosition.x > varyingList[i].transform.position.x - (((varyingList[i].GetComponent<Image>().rectTransform.sizeDelta.x * gamePanel.transform.localScale.x) / 2)) && Input.mousePosition.x < varyingList[i].transform.position.x + (((varyingList[i].GetComponent<Image>().rectTransform.sizeDelta.x * gamePanel.transform.localScale.x) / 2)) && Input.mousePosition.y > varyingList[i].transform.position.y - (((varyingList[i].GetComponent<Image>().rectTransform.sizeDelta.y * gamePanel.transform.localScale.x) / 2)) && Input.mousePosition.y < varyingList[i].transform.position.y + (((varyingList[i].GetComponent<Image>().rectTransform.sizeDelta.y * gamePanel.transform.localScale.x) / 2)) && (!mobileVersion || (mobileVersion && Input.GetMouseButton(0))))
            {
                // if the player is clicking the button we scale it down
                if (Input.GetMouseButton(0) && !previouslyHeld)
                {
                    // The press shrinks the button and clears hover, so the grow cycle restarts
                    // after release.
                    varyingHover[i] = false;

                    varyingList[i].transform.localScale = new Vector3(0.97f, 0.97f, 1f);
                }
                else
                {
                    // we must have not hovered on this before, which means that we will scale this to 102% of the orignial size
                    if (!varyingHover[i])
                    {
                        // which in itself is a boolean to if this was hovered before or not

                        varyingHover[i] = true;
                        varyingList[i].transform.localScale = new Vector3(1.02f, 1.02f, 1f);
                    }
                    else
                    {
                        // we already know this is being hovered so we keep scaling it up until it reaches 106%
                        if (varyingList[i].transform.localScale.x == 1.06f)
                        {
                            continue;
                        }

                        // Hover grows by 0.02 per tick: 1.02, 1.04, 1.06.
                        varyingList[i].transform.localScale = new Vector3(varyingList[i].transform.localScale.x + 0.02f, varyingList[i].transform.localScale.y + 0.02f, 1f);

                        continue;
                    }
                }
            }
            else
            {
                // this method is exactly the same as the code above - but just checks if it has transitioned at all, it if it has then we continue scaling
                if (varyingHover[i])
                {
                    varyingHover[i] = false;

                    // Leaving at full size steps down to 1.04. The branch below then shrinks it
                    // back to 1 in 0.02 steps.
                    if (varyingList[i].transform.localScale.x == 1.06f)
                    {
                        varyingList[i].transform.localScale = new Vector3(1.04f, 1.04f, 1f);
                    }
                }
                else if (varyingList[i].transform.localScale.x > 1)
                {
                    varyingList[i].transform.localScale = new Vector3(varyingList[i].transform.localScale.x - 0.02f, varyingList[i].transform.localScale.y - 0.02f, 1f);
                }
                else if (varyingList[i].transform.localScale.x < 1)
                {
                    // A pressed button at 0.97 snaps straight back to 1.
                    varyingList[i].transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
        }

        // assigns the hover lists back

        switch (place)
        {
            case 0:
                // menu buttons list
                buttonHoverMenu = varyingHover;
                break;
            case 1:
                // ingame buttons list
                buttonHoverIngame = varyingHover;
                break;
            case 2:
                // level completed panel buttons
                buttonHoverCompletedPanel = varyingHover;
                break;
            case 3:
                // dialogue panel buttons
                buttonHoverDialogue = varyingHover;
                break;
        }

        // also makes sure to update the previouslyHeld, which is bool if the player has just clicked the left mouse button and whether it is being held or not
        if (Input.GetMouseButton(0))
        {
            previouslyHeld = true;
        }
        else
        {
            previouslyHeld = false;
        }
    }

    // closes the game
    public void quitClicked()
    {

        if (!muted)
        {
            clickSound.Play();
        }

        Application.Quit();
    }

    // sets mouse position based on the player's inputs
    void setMousePosition()
    {
        if(!mobileVersion || Input.touchCount == 0)
        {
            // difference 'between' the display ratio and the game ratio
            if (Screen.height / 9 < Screen.width / 16)
            {
                mouseX = (int)((Input.mousePosition.x - (Screen.width - (gamePanel.transform.localScale.x * 1920)) / 2) / gamePanel.transform.localScale.x);
            }
            else
            {
                mouseX = (int)(Input.mousePosition.x / gamePanel.transform.localScale.x);
            }

            if (Screen.height / 9 > Screen.width / 16)
            {
                mouseY = (int)((Input.mousePosition.y - (Screen.height - (gamePanel.transform.localScale.x * 1080)) / 2) / gamePanel.transform.localScale.x);
            }
            else
            {
                mouseY = (int)(Input.mousePosition.y / gamePanel.transform.localScale.x);
            }
        }
        else
        {
            if (Screen.height / 9 < Screen.width / 16)
            {
                // With several fingers down, the last touch is used.
                mouseX = (int)((Input.GetTouch(Input.touchCount - 1).position.x - (Screen.width - (gamePanel.transform.localScale.x * 1920)) / 2) / gamePanel.transform.localScale.x);
            }
            else
            {
                mouseX = (int)(Input.GetTouch(Input.touchCount - 1).position.x / gamePanel.transform.localScale.x);
            }

            if (Screen.height / 9 > Screen.width / 16)
            {
                mouseY = (int)((Input.GetTouch(Input.touchCount - 1).position.y - (Screen.height - (gamePanel.transform.localScale.x * 1080)) / 2) / gamePanel.transform.localScale.x);
            }
            else
            {
                mouseY = (int)(Input.GetTouch(Input.touchCount - 1).position.y / gamePanel.transform.localScale.x);
            }
        }
    }

    // unlocks the custom level loader, the level editor and the developer level buttons
    void unlockSpecialModes()
    {
        // Greater than 14 means level 14 has been beaten. Greater than 28 means the last level has
        // been beaten.
        if (levelsUnlocked > 14)
        {
            // enables the custom level and level editor buttons
            menuButtons[1].transform.GetChild(2).gameObject.SetActive(false);
            menuButtons[2].transform.GetChild(1).gameObject.SetActive(false);
            // Listeners are cleared first because this runs on every later unlock too.
            menuButtons[1].onClick.RemoveAllListeners();
            menuButtons[2].onClick.RemoveAllListeners();
            menuButtons[1].onClick.AddListener(() => loadCustomLevelClicked());
            // "9|" gives the editor a 9x9 mass. loadGingerbreadPanel skips parsing for id -1.
            menuButtons[2].onClick.AddListener(() => playLevel(-1, "9|"));

            if (levelsUnlocked > 28)
            {
                // shows the super final level
                menuButtons[3].transform.GetChild(1).gameObject.SetActive(false);

                // loads the developer level with its own level code
                menuButtons[3].onClick.RemoveAllListeners();
                // Id 29 skips the count decrement in placementHandling, and its code is built
                // inline here.
                menuButtons[3].onClick.AddListener(() => playLevel(29, "30|0|0|0|1|1|1|1|0|;99;Coal;!0|0|-1|0|-1|-1|0|-1|1|-1|1|0|;99;Plastic Brick;!0|0|1|0|;99;Small Plastic Brick;!0|0|0|-1|0|-2|-1|0|-2|0|2|0|1|0|0|1|0|2|;99;Gift Tape;!0|0|-1|-1|-1|0|1|-1|1|0|0|1|;99;Heart;!0|0|-1|0|0|-1|1|0|;99;Christmas Tree Holder;!0|0|-1|-1|-1|0|0|-1|-2|1|-1|1|0|1|1|1|;99;Shoes;!0|0|-1|0|-2|0|1|0|2|0|3|0|;99;Floor;!0|0|0|1|1|1|;99;Sock;!0|0|-1|0|-2|0|1|0|;99;Small Floor;!0|0|-1|0|1|0|-2|0|-1|-1|1|-1|0|-1|2|0|0|-2|0|1|;99;Christmas Tree;!0|0|-1|0|1|0|;99;Straight Sock;!0|0|0|-1|0|1|1|1|;10;Right Shoe;!0|0|-2|0|-2|-1|-1|-1|-1|-2|0|-1|0|-2|-1|0|0|1|-1|1|1|0|1|-1|;99;Bauble;!0|0|-2|0|-2|1|-2|2|-1|2|1|2|2|2|0|2|2|1|2|0|1|-2|1|-3|-1|-3|-1|-2|;99;Smile;!0|0|1|0|0|-1|-1|-1|-1|0|1|-1|-2|1|-1|1|0|1|1|1|2|1|0|2|0|-2|;99;Bell;!0|0|0|-1|0|1|-1|1|;99;Left Shoe;!&"));
            }
        }
    }

    // adds new gingerbread in the editor
    public void addGingerbread()
    {
        // only adds the gingerbread if something has been drawn and the amount is a number
        if (gingerbreadPositions.Count != 2 && int.TryParse(amountInput.GetComponent<TMP_InputField>().text, out int amount))
        {
            // clones that array
            List<int> gingerbreadClone = new List<int>();

            foreach (int i in gingerbreadPositions)
            {
                gingerbreadClone.Add(i);
            }

            // adds to list
            gingerbreads.Add(gingerbreadClone);

            // adds amount and name to the lists
            gingerbreadAmounts.Add(amount);
            gingerbreadNames.Add(nameInput.GetComponent<TMP_InputField>().text);

            // updates the panel
            loadGingerbreadPanel(-1, 0, "");

            // plays click sound
            if (!muted)
            {
                clickSound.Play();
            }
        }
    }

    // exports the level code of the editor
    public void exportLevel()
    {
        if (!muted)
        {
            clickSound.Play();
        }

        // reset output string
        string outputString = "";

        // appends the mass size
        outputString += sizeInput.GetComponent<TMP_InputField>().text + "|";

        // adds all the gingerbreads that the player has added
        for (int i = 0; i < gingerbreads.Count; i++)
        {
            for (int j = 0; j < gingerbreads[i].Count; j++)
            {
                outputString += gingerbreads[i][j].ToString() + "|";
            }

            // appends amount
            outputString += ";" + gingerbreadAmounts[i].ToString() + ";" + gingerbreadNames[i] + ";!";
        }

        outputString += "&";

        // changes the input
        codeInput.GetComponent<TMP_InputField>().text = outputString;
    }

    // okay button changes the level's dialogue
    public void okayClicked()
    {
        // the dialogue is sliding away after its last line
        if (dialogueEndAnimationFrame != 0)
        {
            return;
        }

        // gets the id of the dialogue by adding one
        dialogueId++;

        // if there is no other defined dialogue then most likely its the very last one, ending the tutorial
        if (dialogues[dialogueId] == "")
        {
            // loads up the level
            place = 1;
            dialogueEndAnimationFrame = 15;
        }
        else
        {
            // otherwise we load up a new dialogue
            dialogueText.text = dialogues[dialogueId];
        }

        if (!muted)
        {
            clickSound.Play();
        }
    }

    // called when the player clicks on the button to load up a custom level from the main menu
    public void loadCustomLevelClicked()
    {
        // show the insert level input and the load game button
        loadCustomLevelPanel.SetActive(true);
        loadCustomLevelButton.gameObject.SetActive(false);
    }

    // when the player has clicked 'Load' while in the loadCustomLevelPanel
    public void loadClicked()
    {
        // The text is used as a level code only if it is a whole one, with a mass size above 0 and
        // at least one gingerbread. Otherwise the load panel closes.
        if (Regex.IsMatch(levelCodeInputText.GetComponent<TextMeshProUGUI>().text, @"^\d*[1-9]\d*\|(((-?\d+\|-?\d+\|)+;-?\d+;[^;]*;)+!)+&"))
        {
            // plays the custom level
            playLevel(0, levelCodeInputText.GetComponent<TextMeshProUGUI>().text);
        }
        else
        {
            loadCustomLevelPanel.SetActive(false);
            loadCustomLevelButton.gameObject.SetActive(true);

            if (!muted)
            {
                clickSound.Play();
            }
        }
    }

    // opens the main site
    public void visitk327eu()
    {
        if (!muted)
        {
            clickSound.Play();
        }

        Application.OpenURL("https://alnovel.eu");
    }

    // opens royalty-free-music
    public void visitMusic()
    {
        if (!muted)
        {
            clickSound.Play();
        }

        Application.OpenURL("https://free-music.example/royalty-free-music/jingle-bells-8bit/");
    }

    public void muteClicked()
    {
        if (muted)
        {
            muted = false;

            menuButtons[5].GetComponent<Image>().sprite = volumeOn;

            PlayerPrefs.SetInt("muted", 0);

            // The sound plays here, after unmuting, so the click is heard on unmute.
            clickSound.Play();

            music.Play();
        }
        else
        {
            muted = true;

            menuButtons[5].GetComponent<Image>().sprite = volumeOff;

            PlayerPrefs.SetInt("muted", 1);

            music.Stop();
        }
    }

    // allows cutting in the mobile version by just setting the cutClicked variable to true
    public void mobileCut()
    {
        cutClicked = true;
    }

    // allows rotation by the mobile version
    public void mobileRotate()
    {
        rotation++;

        if (rotation == 4)
        {
            rotation = 0;
        }

        if (!muted)
        {
            clickSound.Play();
        }
    }
}
