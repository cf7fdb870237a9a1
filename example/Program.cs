// The start: a console host doing the engine's part. It builds one scene in code as the editor
// would (objects made inactive, fields set, then activated), shows screen 0, then turns each line
// read from standard input into a button click or key press and runs frames.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Printed by the default case, so for an empty line or any unknown word; key takes only A or N,
/// the stub KeyCode's two members, and any other name makes Enum.Parse throw into the catch below.
/// </summary>
static class Program
{
    const string Usage = "commands: screen N | next | prev | rate | no | game N | feature N | open | close | key A | key N | path | wait S | show";
    /// <summary>
    /// Each pair names an Animator bool and the float printed beside it; Show prints a pair only
    /// while its bool is true.
    /// </summary>
    static readonly (string flag, string id)[] States =
        { ("CanStand", "Stand_ID"), ("CanWalk", "Walk_ID"), ("CanRun", "Run_ID"), ("CanShoot", "Shoot_ID"), ("CanDead", "Death_ID") };

    /// <summary>
    /// The active state is set before any component is added, so behaviours added to an inactive
    /// object get no Awake or OnEnable until it is activated; x, y and z are local to parent when
    /// one is given.
    /// </summary>
    static GameObject Make(string name, bool active = true, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(active);
        if (parent != null)
        {
            gameObject.transform.SetParent(parent.transform);
        }
        gameObject.transform.localPosition = new Vector3(x, y, z);
        return gameObject;
    }

    /// <summary>
    /// Names get the index as suffix, so Many("Arrow", 4) gives Arrow0 to Arrow3.
    /// </summary>
    static GameObject[] Many(string name, int count, bool active = true) =>
        Enumerable.Range(0, count).Select(i => Make(name + i, active)).ToArray();

    static PathManager Path(string name, params string[] points)
    {
        var path = Make(name).AddComponent<PathManager>();
        // Waypoints zig-zag on an 8-unit grid, x = i % 2 * 8 and z = i / 2 * 8 in integer
        // division, so four points land at (0,0,0), (8,0,0), (0,0,8), (8,0,8).
        path.waypoints = points.Select((point, i) => Make(point, true, null, i % 2 * 8, 0, i / 2 * 8).transform).ToArray();
        return path;
    }

    // Made inactive and activated by the caller once its fields are set.
    static CharacterBehaviour Character(string name, CharacterBehaviour.kind type, string message, params PathManager[] paths)
    {
        // The body starts inactive so CharacterBehaviour's Awake and OnEnable run only once the
        // caller has set its fields and activated it.
        var body = Make(name, false);
        Make(name + "Model", true, body).AddComponent<Animator>();
        body.AddComponent<AudioSource>();
        var mover = body.AddComponent<hoMove>();
        mover.pathContainer = paths[0];
        // A null message makes the mover send nothing at waypoints, as for the civilian.
        mover.message = message;
        var character = body.AddComponent<CharacterBehaviour>();
        character.TypeOfCharacter = type;
        character.paths = paths;
        character.walkSpeed = 2;
        character.runSpeed = 4;
        character.OA_standDelay = 1;
        character.OA_runDelay = 2;
        return character;
    }

    static void Main()
    {
        // The index in this array is the number that screen N and setScreen take; all four start
        // hidden.
        var screens = new[] { Make("Menu", false), Make("Tutorial", false), Make("RateUs", false), Make("MoreGames", false) };

        var slider = screens[1].AddComponent<InstructionSlider>();
        slider.Arrow = Many("Arrow", 4);
        slider.Panel = Many("Panel", 4, false);
        slider.Panel[0].SetActive(true);
        slider.Bullit = Many("Bullit", 4);
        slider.anim = Make("TutorialAnimator").AddComponent<Animator>();
        slider.txt = Make("TutorialText").AddComponent<Text>();
        slider.txt.text = "Next";

        var rateUs = screens[2].AddComponent<RateUsScreen>();

        var more = screens[3].AddComponent<LoadAssets>();
        more.URL = new string[3];
        more.Panel = Make("Panel").AddComponent<RectTransform>();
        more.Panel.rect = new Rect(0, 0, 600, 900);
        more.ImagesParent = Make("ImagesParent").AddComponent<RectTransform>();
        more.GamesIcon = Many("GameIcon", 3);
        Array.ForEach(more.GamesIcon, icon => icon.AddComponent<Image>());
        more.Selecter = Many("Selecter", 3, false);
        more.LargeGame = Array.ConvertAll(Many("LargeGame", 3), large => large.AddComponent<RawImage>());
        more.LoadingImage = Make("LoadingImage", false);
        more.animImage = more.LoadingImage.AddComponent<Animator>();
        more.anim = Make("MoreGamesAnimator").AddComponent<Animator>();
        more.anrdoid = Make("Android", false);
        more.ios = Make("iOS", false);
        more.GameTitleText = Make("GameTitle").AddComponent<Text>();
        more.Rect_Position = 550;
        more.Rect_Target_Position = 550;
        more.Rect_Move_Speed = 2000;

        var handler = Make("UIScreensHandler").AddComponent<UIScreensHandler>();
        handler.screens = screens;
        // Singleton<GameController>.Instance finds this through FindObjectOfType, so the object
        // must stay active; rateUsLimitCount is left at 0.
        Make("GameController").AddComponent<GameController>();
        // Built inactive, given sceneNumber, then activated, so Awake publishes numberHandler with
        // the number already set; DoneInstruction then loads scene 1.
        var numbers = Make("SceneNumberHandler", false);
        numbers.AddComponent<SceneNumberHandler>().sceneNumber = 1;
        numbers.SetActive(true);

        var civilian = Character("Civilian", CharacterBehaviour.kind.Civilian, null, Path("Street", "Corner", "Kiosk", "Bench"));
        civilian.Initial_Activity = CharacterBehaviour.InitialActivity.Walking;
        civilian.OnAlert_Activity = CharacterBehaviour.OnAlertActivity.Alert_Run_Hitting_Dead;
        civilian.Died = new AudioClip { name = "Died" };
        civilian.gameObject.SetActive(true);

        // Both robber paths start at WaypointStart, and its mover sends CheckAction to the robber
        // at each waypoint it reaches.
        var robber = Character("Robber", CharacterBehaviour.kind.Robber, "CheckAction",
            Path("BankRoute", "WaypointStart", "Shoot", "Hide", "Look"), Path("AlleyRoute", "WaypointStart", "Look", "Shoot", "Hide"));
        robber.TargetToShoot = Make("Target", true, null, 4, 0, -10).transform;
        // A child of the robber, so its world position is the robber's position plus (0, 1.5,
        // 0.5).
        robber.Muzzle = Make("Muzzle", false, robber.gameObject, 0, 1.5f, 0.5f).transform;
        // Taken out of EngineLoop's object list, so this Bullet never updates and only its
        // Instantiate copies fly.
        robber.bulletOfRobbers = EngineLoop.Prefab(Make("Bullet"));
        robber.bulletOfRobbers.AddComponent<BulletRobber>();
        robber.gameObject.SetActive(true);

        // Screen 0 is shown first; Run(Time.deltaTime) is exactly one frame (0.02 / 0.02), which
        // runs Start of each active behaviour before any command.
        handler.setScreen(0);
        EngineLoop.Run(Time.deltaTime);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A missing argument becomes the empty string, so screen or feature with no number
            // fails int.Parse and prints an error instead of ending the loop.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string argument = words.Length > 1 ? words[1] : "";
            Console.WriteLine("> " + line);
            try
            {
                switch (words.FirstOrDefault())
                {
                    case "screen": handler.setScreen(int.Parse(argument)); break;
                    case "next": slider.NextAnim(); break;
                    case "prev": slider.PrevAnim(); break;
                    case "rate": rateUs.RateUsPressed(); break;
                    case "no": rateUs.NoPressed(); break;
                    case "game": more.OnClicked(argument); break;
                    case "feature": more.OnFeatureClick(int.Parse(argument)); break;
                    case "open": more.OpenSelectedUrl(); break;
                    case "close": more.CloseApp(); break;
                    // The press counts for the next frame only: that frame moves it into the set
                    // GetKeyDown reads, and the frame after clears it.
                    case "key": EngineLoop.Press(Enum.Parse<KeyCode>(argument)); EngineLoop.Run(Time.deltaTime); break;
                    case "path": robber.pickRandomPath(); Console.WriteLine("path " + robber.Controller.pathContainer.name); break;
                    // The invariant culture makes 0.5 mean half a second on any locale; Run rounds
                    // to whole frames, so wait 1 runs 50 frames and wait 0.005 none.
                    case "wait": EngineLoop.Run(float.Parse(argument, CultureInfo.InvariantCulture)); break;
                    case "show": Show(screens, slider, more, civilian, robber); break;
                    default: Console.WriteLine(Usage); break;
                }
            }
            catch (Exception e)
            {
                // A failing command prints its innermost exception's message, and reading goes on
                // with the next line.
                Console.WriteLine("Error: " + e.GetBaseException().Message);
            }
        }
    }

    static void Show(GameObject[] screens, InstructionSlider slider, LoadAssets more, params CharacterBehaviour[] characters)
    {
        // The screen is the first active one, -1 when none is; the build index stays 0 until
        // SceneManager.LoadScene is called.
        Console.WriteLine($"screen {Array.FindIndex(screens, s => s.activeSelf)}, scene loaded {SceneManager.GetActiveScene().buildIndex}");
        Console.WriteLine($"tutorial: count {slider.count}, text {slider.txt.text}");
        // Icons counts those with a sprite assigned; selected is 1-based, 0 when no selecter is
        // active.
        Console.WriteLine($"more games: loading {more.LoadingImage.activeSelf}, icons {more.GamesIcon.Count(i => i.GetComponent<Image>().sprite != null)}, " +
            $"title {more.GameTitleText.text}, column y {more.ImagesParent.localPosition.y}, selected {Array.FindIndex(more.Selecter, s => s.activeSelf) + 1}");
        foreach (var c in characters)
        {
            var mover = c.GetComponent<hoMove>();
            var audio = c.GetComponent<AudioSource>();
            // Lists the states whose flag is set, plus Trigger_ID in every case, unset floats
            // reading 0; the clip name appears only while the source plays.
            Console.WriteLine($"{c.name}: " + string.Join(", ", States.Where(s => c.Anim.GetBool(s.flag)).Select(s => $"{s.flag} {s.id} {c.Anim.GetFloat(s.id)}")
                .Append($"Trigger_ID {c.Anim.GetFloat("Trigger_ID")}")) + $", point {mover.currentPoint} speed {mover.speed}" + (audio.isPlaying ? $", playing {audio.clip.name}" : ""));
        }
        Console.WriteLine($"bullets in flight {UnityEngine.Object.FindObjectsOfType<BulletRobber>().Length}");
        Console.WriteLine($"PlayerPrefs: InstructionDone {PlayerPrefs.GetInt("InstructionDone", 0)}, ratedCount {PlayerPrefs.GetInt("ratedCount", 0)}");
    }
}
