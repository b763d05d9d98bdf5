// The engine's host part: the build settings with each scene's content (which Unity would read from
// scene files; art is left blank), the frame loop's driver, and the player's taps and clicks, typed
// on standard input. Run: dotnet run --project example
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Game
{
    /// <summary>
    /// These two sprites are shared by every scene's sound switch. Show prints an Image's sprite by
    /// its name, so "On" and "Off" in the output tell which state a switch is in.
    /// </summary>
    static readonly Sprite On = new Sprite { name = "On" }, Off = new Sprite { name = "Off" };
    /// <summary>
    /// Layer number given to the ground. Level turns it into the mask 1 &lt;&lt; 8 = 256 for the
    /// runner's ground check, so the two must stay in step.
    /// </summary>
    const int groundLayer = 8;

    public static void Main()
    {
        // Builds the scene list and loads the menu once, then runs one command per line of
        // standard input until ReadLine returns null at the end of input.
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    // Registers the build settings and loads build index 0, the menu.
    public static void Start()
    {
        // Clearing first lets Start be called again and again, as each test does, without the list
        // growing. A scene's position in this list is its build index, so Menu must be added first
        // to get index 0.
        Engine.scenes.Clear();
        Engine.scenes.Add(("Menu", Menu));
        for (int i = 1; i <= 5; i++)
        {
            // A C# for loop shares one variable across all its passes. Without this copy, every
            // lambda would see i's final value 6 and build Level(6).
            int index = i;
            Engine.scenes.Add(("Level" + index, () => Level(index)));
        }
        SceneManager.LoadScene(0);
        Engine.Flush();
    }

    public static void Command(string line)
    {
        // Splitting into at most two parts keeps a name after "click" whole even if it has spaces.
        // An empty line gives words = [""], which falls through to the help text.
        string[] words = line.Trim().Split(' ', 2);
        switch (words[0])
        {
            // The when guards send "click" with no name, or "run" with no number or a non-integer,
            // to the help text rather than failing.
            case "click" when words.Length > 1:
                Click(words[1]);
                break;
            case "tap":
                // A tap is a press of mouse button 0 followed by exactly one frame, which is when
                // scripts get to read the press.
                Input.mouseButtonDown = 0;
                Engine.Frame();
                break;
            case "run" when words.Length > 1 && int.TryParse(words[1], out int frames):
                // Counts down the parsed number; zero or a negative number runs no frames.
                for (; frames > 0; frames--) Engine.Frame();
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("commands: click NAME, tap, run N, show");
                break;
        }
    }

    // Presses a button as a finger would: only when it can be seen and is enabled and interactable.
    static void Click(string name)
    {
        // Prefers an active object with that name, because each level has two "Restart" buttons,
        // one under endMenu and one under GameWonPanel. It falls back to an inactive one so that a
        // hidden button is still found and then refused below.
        GameObject target = Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy) ?? Engine.objects.FirstOrDefault(g => g.name == name);
        // Null when no object has the name or the object has no Button; either way the else branch
        // reports it.
        Button button = target?.GetComponent<Button>();
        if (button != null && target.activeInHierarchy && button.enabled && button.interactable)
        {
            // onClick is a plain Action called directly. Engine.Flush then runs after the handler,
            // just as Start pairs LoadScene with Flush.
            button.onClick();
            Engine.Flush();
        }
        else
        {
            Console.WriteLine(name + " can't be pressed");
        }
    }

    static void Show()
    {
        Scene scene = SceneManager.GetActiveScene();
        Console.WriteLine("scene " + scene.name + ", build index " + scene.buildIndex);
        // Only active objects are listed, and an object is printed only if at least one of the
        // checks below adds to its line.
        foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy))
        {
            string line = "";
            // Positions are shown only for physics bodies and the camera, with two decimals; for
            // example, x = 1 prints "1.00".
            if (g.GetComponent<Rigidbody2D>() != null || g.GetComponent<cameraTracksPlayer>() != null)
            {
                line += " at (" + g.transform.position.x.ToString("0.00") + ", " + g.transform.position.y.ToString("0.00") + ")";
            }
            if (g.GetComponent<SpriteRenderer>() != null) line += " sprite";
            Text text = g.GetComponent<Text>();
            // A disabled Text prints "text hidden" instead of its content, so hidden prices stay
            // out of the output.
            if (text != null) line += text.enabled ? " text \"" + text.text + "\"" : " text hidden";
            Image image = g.GetComponent<Image>();
            if (image != null) line += " image " + (image.enabled ? "on" : "off") + (image.sprite != null ? " " + image.sprite.name : "");
            Button button = g.GetComponent<Button>();
            if (button != null) line += button.enabled && button.interactable ? " pressable" : " not pressable";
            Animator animator = g.GetComponent<Animator>();
            // Animator state is printed only once something has been set, which keeps idle
            // animators off the listing.
            if (animator != null && animator.triggers.Count + animator.bools.Count > 0)
            {
                line += " triggers [" + string.Join(" ", animator.triggers) + "] bools [" + string.Join(" ", animator.bools.Select(b => b.Key + "=" + b.Value)) + "]";
            }
            if (line != "") Console.WriteLine(g.name + line);
        }
    }

    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        GameObject g = new GameObject(name);
        // The parent is set before localPosition, so x and y are offsets from the parent. With no
        // parent they are scene coordinates.
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    static Text Label(string name, string text, GameObject parent = null)
    {
        Text label = Make(name, 0, 0, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, GameObject parent = null)
    {
        return Make(name, 0, 0, parent).AddComponent<Image>();
    }

    static Button Press(string name, Action onClick, GameObject parent = null)
    {
        // Every button also carries an Image, which Show reports and which the menu code fetches
        // with GetComponent<Image> for the lock and sound buttons.
        Button button = Picture(name, parent).gameObject.AddComponent<Button>();
        button.onClick = onClick;
        return button;
    }

    static GameObject Box(string name, string tag, float x, float y, float width, float height, bool trigger)
    {
        GameObject g = Make(name, x, y);
        g.tag = tag;
        BoxCollider2D box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        // Triggers (coins, obstacle, flag, spaceship zone) are sensing areas. Non-triggers
        // (ground, player) are solid.
        box.isTrigger = trigger;
        return g;
    }

    static void Sky()
    {
        GameObject cloud = Make("Cloud", 0, 8);
        // Kinematic bodies are moved by their drift scripts rather than by gravity. The
        // Rigidbody2D also makes Show print their positions.
        cloud.AddComponent<Rigidbody2D>().isKinematic = true;
        cloud.AddComponent<cloudMovement>();
        GameObject sun = Make("Sun", 4, 10);
        sun.AddComponent<Rigidbody2D>().isKinematic = true;
        sun.AddComponent<sunMovement>();
    }

    static void Menu()
    {
        GameObject canvas = Make("Canvas");
        // Button handlers are taken from components as method groups, so each component has to be
        // added before the buttons that call into it.
        UI ui = canvas.AddComponent<UI>();
        canvas.AddComponent<startScript>();
        ui.highscore1 = Label("Highscore1", "");
        ui.highscore2 = Label("Highscore2", "");
        ui.highscore3 = Label("Highscore3", "");
        ui.highscore4 = Label("Highscore4", "");

        GameObject menu = Make("Menu");
        menu.AddComponent<Animator>();
        screenChange2 screens = menu.AddComponent<screenChange2>();
        GameObject intro = Make("Intro");
        intro.AddComponent<Animator>();
        intro.AddComponent<IntroTrigger>();
        Press("Play", screens.LevelScreen);
        Press("Back", screens.MainMenu);

        levelUnlock unlock = canvas.AddComponent<levelUnlock>();
        Press("Level1", ui.level1Button);
        unlock.level2 = Press("Level2", ui.level2Button);
        // Level2 to Level4 start not interactable, and levelUnlock receives each one's lock
        // picture, unlock button and price label. Level1 and Level5 get no lock.
        unlock.level2.interactable = false;
        unlock.level2UnlockImage = Picture("Lock2");
        unlock.level2UnlockButton = Press("Unlock2", unlock.unlockLevel2Coins);
        unlock.level2UnlockButtonImage = unlock.level2UnlockButton.GetComponent<Image>();
        // The price label is a child of its unlock button, so it follows that button's active
        // state.
        unlock.level2UnlockButtonText = Label("Unlock2Price", "500", unlock.level2UnlockButton.gameObject);
        unlock.level3 = Press("Level3", ui.level3Button);
        unlock.level3.interactable = false;
        unlock.level3UnlockImage = Picture("Lock3");
        unlock.level3UnlockButton = Press("Unlock3", unlock.unlockLevel3Coins);
        unlock.level3UnlockButtonImage = unlock.level3UnlockButton.GetComponent<Image>();
        unlock.level3UnlockButtonText = Label("Unlock3Price", "1000", unlock.level3UnlockButton.gameObject);
        unlock.level4 = Press("Level4", ui.level4Button);
        unlock.level4.interactable = false;
        unlock.level4UnlockImage = Picture("Lock4");
        unlock.level4UnlockButton = Press("Unlock4", unlock.unlockLevel4Coins);
        unlock.level4UnlockButtonImage = unlock.level4UnlockButton.GetComponent<Image>();
        unlock.level4UnlockButtonText = Label("Unlock4Price", "1500", unlock.level4UnlockButton.gameObject);
        Press("Level5", ui.level5Button);

        characterSelection shop = Make("Shop").AddComponent<characterSelection>();
        Press("Characters", shop.characterMenuActive1);
        GameObject panel = shop.CharacterPanel = Make("CharacterPanel");
        // The panel starts inactive, and Click needs activeInHierarchy, so none of the character
        // buttons can be pressed until a handler activates the panel.
        panel.SetActive(false);
        shop.character1 = Press("Character1", shop.character1Selected, panel);
        shop.character2 = Press("Character2", shop.character2Selected, panel);
        shop.character3 = Press("Character3", shop.character3Selected, panel);
        shop.character4 = Press("Character4", shop.character4Selected, panel);
        // Each Buy button calls the same handler as its Character button.
        shop.character2Unlock = Press("Buy2", shop.character2Selected, panel);
        shop.character3Unlock = Press("Buy3", shop.character3Selected, panel);
        shop.character4Unlock = Press("Buy4", shop.character4Selected, panel);
        shop.selectorBox = Picture("Selector1", panel);
        shop.selector2Box = Picture("Selector2", panel);
        shop.selector3Box = Picture("Selector3", panel);
        shop.selector4Box = Picture("Selector4", panel);
        shop.coin2Button = Picture("Buy2Coin", panel);
        shop.coin3Button = Picture("Buy3Coin", panel);
        shop.coin4Button = Picture("Buy4Coin", panel);
        shop.coin2Text = Label("Buy2Price", "500", panel);
        shop.coin3Text = Label("Buy3Price", "1500", panel);
        shop.coin4Text = Label("Buy4Price", "4000", panel);

        Label("Coins", "").gameObject.AddComponent<coinManager>();
        Button sound = Press("Sound", null);
        soundControl control = sound.gameObject.AddComponent<soundControl>();
        control.SoundButton = sound.GetComponent<Image>();
        control.On = On;
        control.Off = Off;
        sound.onClick = control.ChangeSound;
        Press("Rate", ui.rateButton);
        Press("Rewards", ui.rewardsButton);
        Sky();
    }

    // Build indices 1 to 3 hold the runner, 4 and 5 the jetpack. The run is 49 units at 5 units a
    // second; a tap between x = 15 and x = 18 clears the obstacle at x = 20.
    static void Level(int index)
    {
        // The ground is 200 wide centred at x = 50 with height 2 centred at y = -1. Its top is
        // therefore y = 0, where the 1x1 player centred at y = 0.5 rests.
        Box("Ground", "Untagged", 50, -1, 200, 2, false).layer = groundLayer;
        GameObject body = Box("Player", "Player", 0, 0.5f, 1, 1, false);
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Animator>();
        body.AddComponent<SpriteRenderer>();
        body.AddComponent<AudioSource>().clip = "jump";
        body.AddComponent<AudioSource>().clip = "coin";
        GameObject endMenu = Make("endMenu");
        endMenu.SetActive(false);
        GameObject won = Make("GameWonPanel");
        won.SetActive(false);
        // dynamic is used because the two movement classes share no type here. The fields below
        // are looked up at run time, so a field missing from either class fails only when a level
        // using that class loads.
        dynamic runner = index < 4 ? body.AddComponent<player>() : body.AddComponent<playerMovementJetPack>();
        runner.MoveSpeed = 5f;
        runner.jumpHeight = 7f;
        // Both height fields are set on whichever class was chosen, so each class must declare
        // both.
        runner.rocketHeight = 7f;
        // Local offset -0.5 below a player centred at y = 0.5 puts the check at y = 0, the
        // ground's top.
        runner.GroundCheck1 = Make("GroundCheck1", 0, -0.5f, body).transform;
        runner.ground_layers = (LayerMask)(1 << groundLayer);
        runner.endMenu = endMenu;
        runner.GameWonPanel = won;
        if (index >= 4)
        {
            // Only jetpack levels get these: a trigger column at x = 12 spanning y 0 to 40, and a
            // Spaceship at (30, 6).
            Box("SpaceshipTrigger", "spaceshipTrigger", 12, 20, 1, 40, true);
            GameObject ship = Make("Spaceship", 30, 6);
            ship.AddComponent<Animator>();
            ship.AddComponent<spaceships>();
        }
        // Two coins lie on the running line, at x = 5 and x = 8.
        foreach (GameObject coin in new[] { Box("Coin1", "Money", 5, 0.5f, 0.5f, 0.5f, true), Box("Coin2", "Money", 8, 0.5f, 0.5f, 0.5f, true) })
        {
            coin.AddComponent<SpriteRenderer>();
            coin.AddComponent<hitMoney>();
        }
        Box("Obstacle", "Obstacle", 20, 0.5f, 1, 1, true).AddComponent<SpriteRenderer>();
        // The flag column is 40 tall, so the player reaches it at x = 50 at any height.
        GameObject flag = Box("Flag", "End", 50, 20, 1, 40, true);
        flag.AddComponent<Animator>();
        flag.AddComponent<endFlag>();

        scoreManager score = Label("Score", "").gameObject.AddComponent<scoreManager>();
        score.player = body.transform;
        score.StartPoint = Make("StartPoint").transform;
        // EndPoint at x = 49 with StartPoint at 0 gives the 49-unit run.
        score.EndPoint = Make("EndPoint", 49, 0).transform;
        score.highscoreText = Label("HighScoreText", "");
        Label("Coins", "").gameObject.AddComponent<coinManager>();
        // The camera starts 1.8 to the right of the player's start at x = 0.
        Make("Camera", 1.8f, 1).AddComponent<cameraTracksPlayer>().player = body.transform;
        Sky();

        UI ui = Make("Canvas").AddComponent<UI>();
        // Both panels get a button named "Restart" with the same handler; Click picks whichever
        // one is active.
        Press("Restart", ui.restartButton, endMenu);
        Press("Home", ui.homeButton, endMenu);
        Press("Restart", ui.restartButton, won);
        Press("LevelMenu", ui.levelMenuButton, won);
        Button mute = Press("Mute", null);
        muteSounds sounds = mute.gameObject.AddComponent<muteSounds>();
        sounds.SoundButton = mute.GetComponent<Image>();
        // The in-level Mute image starts with the On sprite. The menu's Sound image is given no
        // sprite here.
        sounds.SoundButton.sprite = On;
        sounds.On = On;
        sounds.Off = Off;
        mute.onClick = sounds.ChangeSound;
    }
}
