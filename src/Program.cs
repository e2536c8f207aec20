// The start: does the engine's part. Lays out the five scenes in code, as the editor would have,
// and reads typed commands in place of a mouse and keyboard.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public static class Program
{
    // Left, right, bottom, top: a paddle's x, y, width and height, then the goal or wall behind it.
    static readonly float[,] Sides =
    {
        { -8, 0, .5f, 2, -9.5f, 0, 1, 10 },
        { 8, 0, .5f, 2, 9.5f, 0, 1, 10 },
        { 0, -4, 2, .5f, 0, -5.5f, 18, 1 },
        { 0, 4, 2, .5f, 0, 5.5f, 18, 1 },
    };

    /// <summary>
    /// Prints the home screen, then one result line per typed command; the loop ends once Exit or
    /// Quit sets hasQuit, or when input runs out.
    /// </summary>
    public static void Main()
    {
        Console.WriteLine(Start());
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line));
        }
    }

    public static string Start()
    {
        // All engine state is static, so a second Start (each test calls it) must clear quit,
        // unpause time and zero the axes. Input.GetAxisRaw indexes Axes directly, so an axis that
        // was never set would throw.
        Application.hasQuit = false;
        Time.timeScale = 1f;
        foreach (var axis in new[] { "Vertical", "Vertical2", "hor1", "hor2" }) Input.Axes[axis] = 0;
        // The index is the build index: 0 home, 1 Pong menu, and 2 to 4 a match for that many
        // players.
        SceneManager.Scenes = new Action[] { HomeScreen, Menu, () => Match(2), () => Match(3), () => Match(4) };
        // LoadScene only records the index. LoadPending builds the scene and sends Awake, then
        // Start, so the first screen is ready before any frame.
        SceneManager.LoadScene(0);
        Engine.LoadPending();
        return Screen();
    }

    // Runs one typed command, then its frames; returns the line to print.
    public static string Run(string command)
    {
        // Extra spaces are dropped. An empty or unknown command matches no case and still runs one
        // frame.
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var frames = 1;
        switch (words.FirstOrDefault())
        {
            case "click":
                // Find sees only active objects, so a button under a hidden parent gives the "no
                // button" line and runs no frame.
                var button = GameObject.Find(words[1])?.GetComponent<Button>();
                if (button == null) return "no button " + words[1];
                // A scene change made here takes effect at the end of the next frame, so the
                // returned line already shows the new scene.
                button.onClick();
                break;
            case "key":
                // The key is held for this command's frames only and is cleared after them.
                Input.Keys.Add(Enum.Parse<KeyCode>(words[1]));
                break;
            case "axis":
                // Unlike keys, an axis value stays until another axis command or Start changes it.
                Input.Axes[words[1]] = float.Parse(words[2]);
                break;
            case "wait":
                // "wait 0" runs no frame and just prints the screen.
                frames = int.Parse(words[1]);
                break;
        }
        // Frames stop as soon as something quits, so no Update runs after Quit.
        for (var i = 0; i < frames && !Application.hasQuit; i++) Engine.Frame();
        Input.Keys.Clear();
        return Application.hasQuit ? "quit" : Screen();
    }

    /// <summary>
    /// Lists active objects in layout order. A label shows as its name and text, a body as its name
    /// and position to at most two decimals, e.g. Ball (0, 0) or (-10.1, -4), and anything else by
    /// name.
    /// </summary>
    static string Screen() => $"scene {SceneManager.current}, time {Time.timeScale}: " + string.Join(", ",
        GameObject.All.Where(o => o.activeInHierarchy).Select(o =>
            o.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI label ? $"{o.name} '{label.text}'" :
            o.GetComponent<Rigidbody2D>() != null ? $"{o.name} ({o.transform.position.x:0.##}, {o.transform.position.y:0.##})" : o.name));

    /// <summary>
    /// A button given a parent is hidden and shown with it, and Find cannot reach it while the
    /// parent is inactive.
    /// </summary>
    static GameObject Button(string name, Action onClick, GameObject parent = null)
    {
        var button = new GameObject(name) { parent = parent };
        button.AddComponent<Button>().onClick = onClick;
        return button;
    }

    /// <summary>
    /// Reads four Sides values from a start column: column 0 gives the paddle and column 4 the goal
    /// or wall. E.g. side 2 with column 4 gives a box at (0, -5.5), 18 wide and 1 high.
    /// </summary>
    static GameObject Box(string name, int side, int column, bool isTrigger)
    {
        var box = new GameObject(name);
        box.transform.position = new Vector3(Sides[side, column], Sides[side, column + 1], 0);
        var collider = box.AddComponent<Collider2D>();
        collider.size = new Vector2(Sides[side, column + 2], Sides[side, column + 3]);
        collider.isTrigger = isTrigger;
        return box;
    }

    static void HomeScreen()
    {
        // The panel fields are all filled here, before Awake and Start run at the end of the load.
        var home = new GameObject("HomeScreen").AddComponent<HomeScreen>();
        home.HomeScreenMenu = new GameObject("HomeScreenMenu");
        Button("PongButton", home.Pong, home.HomeScreenMenu);
        Button("PELLERENInfoButton", home.PELLERENInfo, home.HomeScreenMenu);
        Button("ExitButton", home.Exit, home.HomeScreenMenu);
        home.InfoMenu = new GameObject("InfoMenu");
        // These two show their panels directly, without going through HomeScreen's methods.
        home.SafetyButton = Button("SafetyButton", () => home.SafetyRules.SetActive(true), home.InfoMenu);
        home.ContractButton = Button("ContractButton", () => home.Contract.SetActive(true), home.InfoMenu);
        home.SafetyRules = new GameObject("SafetyRules");
        home.Contract = new GameObject("Contract");
        // This button has no parent and reloads scene 0, which rebuilds this whole layout from
        // scratch.
        home.ReturnToMainMenuButton = Button("ReturnToMainMenuButton", () => SceneManager.LoadScene(0));
    }

    static void Menu()
    {
        // MainMenu and Settings share one object. None of these buttons has a parent, so each one
        // shows or hides only by its own flag.
        var menu = new GameObject("Menu");
        var mainMenu = menu.AddComponent<MainMenu>();
        var settings = menu.AddComponent<Settings>();
        Button("LoadGame2Button", mainMenu.LoadGame2);
        Button("LoadGame3Button", mainMenu.LoadGame3);
        Button("LoadGame4Button", mainMenu.LoadGame4);
        Button("OpenSettingsButton", mainMenu.OpenSettings);
        Button("HomeScreenButton", mainMenu.HomeScreen);
        Button("KeybindsButton", settings.Keybinds);
        Button("CreditsButton", settings.Credits);
        Button("ExitButton", settings.Exit);
        settings.KeybindsScreen = new GameObject("KeybindsScreen");
        settings.CreditsScreen = new GameObject("CreditsScreen");
        settings.ReturnToSettings = Button("ReturnToSettings", settings.ReturnSettings);
        settings.ReturnMainMenuButton = Button("ReturnMainMenuButton", settings.ReturnMainMenu);
    }

    // Scene 2 with GameManager2 and Goal2; scenes 3 and 4 with GameManager and Goal.
    static void Match(int players)
    {
        var manager = new GameObject(players == 2 ? "GameManager2" : "GameManager");
        // Exactly one of manager2 and managerN is set, chosen by the player count; the later steps
        // branch on manager2 being null.
        var manager2 = players == 2 ? manager.AddComponent<GameManager2>() : null;
        var managerN = players == 2 ? null : manager.AddComponent<GameManager>();
        var ball = new GameObject("Ball") { tag = "Ball" };
        ball.AddComponent<Collider2D>().size = new Vector2(.5f, .5f);
        var ballScript = ball.AddComponent<Ball>();
        ballScript.speed = 10;
        // The engine moves each Rigidbody2D and collides it using its own object's Collider2D, so
        // the ball needs both.
        ballScript.rb = ball.AddComponent<Rigidbody2D>();
        ballScript.PauseMenu = new GameObject("PauseMenu");
        // The button's On Click list holds the ball's ReturnMenu and the manager's.
        ballScript.ReturnMenuButton = Button("ReturnMenuButton", (Action)ballScript.ReturnMenu + (manager2 != null ? manager2.ReturnMenu : managerN.ReturnMenu));
        var data = new GameManager.PlayerData[players];
        // Sides run left, right, bottom, top, and each side past the player count gets a wall.
        // E.g. with 3 players, left, right and bottom are played and the top is walled; with 2
        // players, both bottom and top are walled.
        for (var side = 0; side < 4; side++)
        {
            var player = side + 1;
            if (side >= players)
            {
                // Only sides 2 and 3 can reach here, since there are at least two players.
                Box(side == 2 ? "BottomWall" : "TopWall", side, 4, false);
                continue;
            }
            data[side].Player = Box("player" + player + "Paddle", side, 0, false);
            var paddle = data[side].Player.AddComponent<Paddle>();
            paddle.rb = data[side].Player.AddComponent<Rigidbody2D>();
            // Exactly one of these flags is true, naming the paddle's player.
            paddle.isPlayer1 = player == 1;
            paddle.isPlayer2 = player == 2;
            paddle.isPlayer3 = player == 3;
            paddle.isPlayer4 = player == 4;
            // The goal is a trigger, so a body passes into it rather than bouncing, and the engine
            // sends OnTriggerEnter2D to the goal.
            data[side].Goal = Box("player" + player + "Goal", side, 4, true);
            if (manager2 != null)
            {
                var goal = data[side].Goal.AddComponent<Goal2>();
                goal.isPlayer1Goal = player == 1;
                goal.isPlayer2Goal = player == 2;
            }
            else
            {
                // GameManager numbers players from 1, which is the side plus one.
                data[side].Goal.AddComponent<Goal>().PlayerGoalIndex = player;
            }
            data[side].Lost = new GameObject("Lost" + player);
            data[side].Text = new GameObject("Player" + player + "Text");
            // Every player starts at 25, in both the label and the score.
            data[side].Text.AddComponent<TextMeshProUGUI>().text = "25";
            data[side].Score = 25;
        }
        // GameManager2 takes the first two sides field by field, while GameManager takes the whole
        // array.
        if (manager2 != null)
        {
            manager2.ball = ball;
            manager2.ReturnMenuButton = ballScript.ReturnMenuButton;
            manager2.Lost1 = data[0].Lost;
            manager2.Lost2 = data[1].Lost;
            manager2.Player1Text = data[0].Text;
            manager2.Player2Text = data[1].Text;
        }
        else
        {
            managerN.ball = ball;
            managerN.ReturnMenuButton = ballScript.ReturnMenuButton;
            managerN.playerDatas = data;
        }
    }
}
