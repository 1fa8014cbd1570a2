// Does Unity's part for the game: builds its scene in code, as the editor's inspector would set
// it, runs its frames, and hands the scripts the touches, back key and clicks typed on standard
// input, printing what is on screen after each command. Art and sounds are blank placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scene
{
    /// <summary>
    /// The stub Button has no click event, so each button's action is kept here, keyed by the
    /// Button that Press makes. Run's click command looks the action up and calls it.
    /// </summary>
    static readonly Dictionary<Button, Action> clicks = new Dictionary<Button, Action>();

    public static void Main()
    {
        // Load prints no screen itself, so the first screen is written here before any command is
        // read.
        Load();
        Console.Write(Screen());
        string command;
        // The loop ends when input runs out, or when a script calls Application.Quit, which turns
        // isPlaying false.
        while (Application.isPlaying && (command = Console.ReadLine()) != null)
        {
            Run(command);
        }
    }

    public static void Load()
    {
        // Clearing the player and the click table first lets Load run again in one process, as
        // each test does. Without it, the last scene's objects, pending Invokes and buttons would
        // linger.
        PlayerLoop.Clear();
        clicks.Clear();

        GameObject sounds = Make("Sounds", null);
        Sounds sound = sounds.AddComponent<Sounds>();
        // Ten clips, spin0 to spin9. The tests expect the clip that shares the chosen spinner's
        // number to play, such as spin2 for spinner 2.
        sound.myClips = Enumerable.Range(0, 10).Select(i => new AudioClip { name = "spin" + i }).ToArray();
        sound.buttonSound = new AudioClip { name = "button" };
        sound.retryMenu = new AudioClip { name = "retryMenu" };
        sounds.AddComponent<AudioSource>();
        Make("UISound", sounds).AddComponent<AudioSource>();

        GameObject spinner = Make("Spinner", null);
        SwipeScript swipe = spinner.AddComponent<SwipeScript>();
        swipe.spinners = Enumerable.Range(0, 10).Select(i => new Sprite { name = "spinner" + i }).ToArray();
        spinner.AddComponent<Rigidbody2D>();
        SpriteRenderer fidget = spinner.AddComponent<SpriteRenderer>();
        spinner.AddComponent<Collider2D>();
        // This is the only trigger in the scene. Rigidbody2D.Step sends the spinner's behaviours
        // OnTriggerEnter2D once per full turn for each active trigger on another object, so every
        // turn passes this Counter once.
        Make("Counter", null).AddComponent<Collider2D>().isTrigger = true;

        GameObject ads = Make("Ads", null);
        ads.AddComponent<gameConfigs>();
        ads.AddComponent<PlusButtonsAPIExample>();
        Make("Facebook", null).AddComponent<FBMainMenu>();

        GameObject canvas = Make("Canvas", null);
        CanVasEvent events = canvas.AddComponent<CanVasEvent>();
        events.myFidject = fidget;
        events.sOn = new Sprite { name = "soundOn" };
        events.sOff = new Sprite { name = "soundOff" };
        // Six marks are made inactive, showing the sprite named new, so none shows until a script
        // turns it on.
        events.Marks = Enumerable.Range(0, 6).Select(i => Picture(Make("Mark" + i, canvas, false), "new").gameObject).ToArray();

        GameObject menuPanel = Make("MenuPanel", canvas);
        // ScorePanel starts inactive, and the retry and shop panels are its children. They count
        // as active only while it is, whatever their own flag says.
        GameObject scorePanel = Make("ScorePanel", canvas, false);
        GameObject retryPanel = Make("RetryPanel", scorePanel, false);
        GameObject shopPanel = Make("ShopPanel", scorePanel, false);
        GameObject quitPanel = Make("QuitPanel", canvas);
        // The quit panel stays active, so its objects keep running. Its zero x scale makes
        // OnScreen leave it off the screen and out of clicks.
        quitPanel.transform.localScale = Vector3.zero;

        menuPanel.AddComponent<Menu>().totalCoins = Label("MenuCoins", menuPanel);
        // Stands in for the button's click list: hide the retry and menu panels, show the score
        // panel, then start a round through RetryButton.
        Press("Play", menuPanel, () =>
        {
            retryPanel.SetActive(false);
            menuPanel.SetActive(false);
            scorePanel.SetActive(true);
            swipe.RetryButton();
        });
        foreach (string name in new[] { "Noads", "Share", "Rate", "Mg", "Sound" })
        {
            // Each foreach pass has its own name variable, so every lambda passes its own button's
            // name.
            Press(name, menuPanel, () => events.ButtonClick(name));
        }
        foreach (string name in new[] { "Quit", "hideQuite" })
        {
            Press(name, quitPanel, () => events.ButtonClick(name));
        }
        // Find sees only active objects. This works because the Sound button was just made under
        // the active menu panel, so it must come after the loop above.
        events.sound = GameObject.Find("Sound").GetComponent<Image>();

        swipe.mytext = Label("SwipesLeft", scorePanel);
        swipe.spins = Label("Spins", scorePanel);
        swipe.rotationSpeed = Label("Rpm", scorePanel);
        swipe.xp = Label("Xp", scorePanel);
        swipe.totalCoins = Label("Coins", scorePanel);
        swipe.xpBar = Picture(Make("XpBar", scorePanel), "xpBar");
        Picture(Make("Hand", scorePanel), "hand");
        swipe.downObjects = Picture(Make("Down", scorePanel), "down").gameObject;
        swipe.reTry = retryPanel;
        swipe.QuitPage = quitPanel;
        swipe.Scorepage = scorePanel;
        swipe.MenuPage = menuPanel;
        // The shop opens after swipeScriptFalse, and Close undoes both in the other order.
        Press("Shop", scorePanel, () =>
        {
            swipe.swipeScriptFalse();
            shopPanel.SetActive(true);
        });

        Retry retry = retryPanel.AddComponent<Retry>();
        retry.spins = Label("RetrySpins", retryPanel);
        retry.bestSpins = Label("BestSpins", retryPanel);
        retry.coins = Label("RetryCoins", retryPanel);
        retry.xp = Label("RetryXp", retryPanel);
        retry.totalCoins = Label("RetryTotalCoins", retryPanel);
        Press("Retry", retryPanel, () =>
        {
            retryPanel.SetActive(false);
            swipe.RetryButton();
        });

        // Declared null first so each lambda can name a tab component that is added only after
        // Press returns. The lambda runs at a click, by which time the variable is set.
        ButtonEvents spinnersTab = null;
        ButtonEvents upgradesTab = null;
        spinnersTab = Press("TabSpinners", shopPanel, () => spinnersTab.Click()).gameObject.AddComponent<ButtonEvents>();
        upgradesTab = Press("TabUpgrades", shopPanel, () => upgradesTab.Click()).gameObject.AddComponent<ButtonEvents>();
        // Each tab's onObjects holds the other tab's button object.
        spinnersTab.onObjects = new[] { upgradesTab.gameObject };
        upgradesTab.onObjects = new[] { spinnersTab.gameObject };
        for (int i = 0; i < 10; i++)
        {
            // A copy of i for the lambda. A for loop shares one variable across passes, so
            // capturing i itself would give every button 10.
            int number = i;
            // Back buttons get a LockedView with bg set and the two background sprites. The icon
            // made after gets one with bg left at its default.
            LockedView back = Press("Back" + i, shopPanel, () => events.Settexure(number)).gameObject.AddComponent<LockedView>();
            back.bg = true;
            back.highlet = new Sprite { name = "highlight" };
            back.normalone = new Sprite { name = "normal" };
            Picture(Make("Icon" + i, shopPanel), "spinner" + i).gameObject.AddComponent<LockedView>();
        }
        Shop(shopPanel, "Grease", true);
        Shop(shopPanel, "Speed", false);
        Press("Close", shopPanel, () =>
        {
            shopPanel.SetActive(false);
            swipe.swipeScriptTrue();
        });

        // Awake and OnEnable already ran as components were added to active objects. This frame
        // sends Start, then Update, to every active behaviour, so the menu is set before the first
        // screen.
        PlayerLoop.RunFrame();
    }

    // One command a line: swipe X1 Y1 X2 Y2 [SECONDS], click NAME, back, or wait SECONDS.
    public static void Run(string command)
    {
        // Runs of spaces count as one. An empty line gives the empty word, which falls to the help
        // text.
        string[] word = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (word.Length == 0 ? "" : word[0])
        {
            case "swipe":
                // A touch lasts one frame, since RunFrame clears Input afterwards, so the frames
                // in between have no touch. With the default 0.1 seconds and 0.02-second frames,
                // Frames gets 0.08 and runs 4 frames, so the end comes 5 frames, 0.1 seconds,
                // after the start.
                Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(Number(word[1]), Number(word[2])) } };
                PlayerLoop.RunFrame();
                Frames((word.Length > 5 ? Number(word[5]) : 0.1f) - Time.deltaTime);
                Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(Number(word[3]), Number(word[4])) } };
                PlayerLoop.RunFrame();
                break;
            case "click":
                // Only buttons active in the hierarchy and not under a zero scale count. If two
                // share a name, the first one made wins.
                Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == word[1] && OnScreen(b.transform));
                if (button)
                {
                    // The action runs outside a frame, and one frame follows so the scripts'
                    // Update can show its result.
                    clicks[button]();
                    PlayerLoop.RunFrame();
                }
                else
                {
                    Console.WriteLine(word[1] + " isn't there");
                }
                break;
            case "back":
                // Escape is down for this one frame only; RunFrame resets keyDown at its end.
                Input.keyDown = KeyCode.Escape;
                PlayerLoop.RunFrame();
                break;
            case "wait":
                // "wait 0" runs no frame and only prints the screen.
                Frames(Number(word[1]));
                break;
            default:
                Console.WriteLine("Commands: swipe X1 Y1 X2 Y2 [SECONDS], click NAME, back, wait SECONDS");
                break;
        }
        // The screen is printed after every command, the help and missing-button cases included.
        Console.Write(Screen());
    }

    static void Shop(GameObject shopPanel, string name, bool grease)
    {
        GameObject panel = Make(name + "Panel", shopPanel);
        Upgrade upgrade = panel.AddComponent<Upgrade>();
        upgrade.grease = grease;
        upgrade.speed = !grease;
        upgrade.title = Label(name + "Title", panel);
        upgrade.title1 = Label(name + "Title1", panel);
        upgrade.upgrade = Label(name + "Cost", panel);
        upgrade.fromto = Label(name + "FromTo", panel);
        // The cast gives the conditional a type, which two method groups alone lack.
        upgrade.upgradeButton = Press(name + "Button", panel, grease ? (Action)upgrade.UpgradeGrease : upgrade.UpgradeSpeed);
    }

    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject made = new GameObject(name);
        // A null parent leaves the object at the root. The test uses the stub's implicit bool.
        made.transform.SetParent(parent ? parent.transform : null);
        // An object made inactive holds back Awake and OnEnable of the components added to it
        // afterwards, until it is activated.
        made.SetActive(active);
        return made;
    }

    static Text Label(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    static Image Picture(GameObject made, string sprite)
    {
        Image image = made.AddComponent<Image>();
        image.sprite = new Sprite { name = sprite };
        return image;
    }

    static Button Press(string name, GameObject parent, Action click)
    {
        GameObject made = Make(name, parent);
        // The button's image is named after the button, so it lists as, for example, "Play: Play"
        // followed by its colour and fill.
        Picture(made, name);
        Button button = made.AddComponent<Button>();
        clicks[button] = click;
        return button;
    }

    static void Frames(float seconds)
    {
        // Seconds over deltaTime, rounded to the nearest whole frame: 8 seconds gives 400 frames,
        // and zero or a negative time gives none.
        for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
        {
            PlayerLoop.RunFrame();
        }
    }

    static float Number(string word)
    {
        // Invariant culture, so 0.6 parses the same under any locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static bool OnScreen(Transform shown)
    {
        // Walks from the object up through each parent, and a zero x scale anywhere hides the
        // whole branch. Activity isn't checked here; callers take objects from FindObjectsOfType,
        // which skips inactive ones.
        for (Transform t = shown; t; t = t.parent)
        {
            if (t.localScale.x == 0f)
            {
                return false;
            }
        }
        return true;
    }

    // A line for each object on screen that shows something.
    static string Screen()
    {
        // Each screen starts with a line of two dashes, which the tests search for to find the
        // last screen.
        StringBuilder screen = new StringBuilder("--\n");
        foreach (Transform shown in Object.FindObjectsOfType<Transform>().Where(OnScreen))
        {
            Text text = shown.GetComponent<Text>();
            Image image = shown.GetComponent<Image>();
            SpriteRenderer renderer = shown.GetComponent<SpriteRenderer>();
            // Text wins over Image, and Image over SpriteRenderer. An object with none of them
            // prints no line, and lines follow the order objects were made.
            if (text)
            {
                screen.AppendLine(shown.name + ": " + text.text);
            }
            else if (image)
            {
                screen.AppendLine(shown.name + ": " + image.sprite.name + ", " + image.color + ", fill " + image.fillAmount.ToString(CultureInfo.InvariantCulture));
            }
            else if (renderer)
            {
                screen.AppendLine(shown.name + ": " + renderer.sprite.name);
            }
        }
        return screen.ToString();
    }
}
