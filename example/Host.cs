// Example host: does Unity's part for the scripts in src/. It builds each scene's objects as the scene
// file would, and turns command lines into back-key presses, button clicks, touches and frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Most commands end with Engine.Frame, so that Start, Update, timers and any scene load that was
/// asked for all run before the next command. The pref, alert and state commands run no frame, and
/// wait runs as many frames as it rounds to.
/// </summary>
public class Host
{
    /// <summary>
    /// One frame lasts a sixtieth of a second before time scale is applied. The wait command
    /// divides by this and rounds, so wait 0.1 runs 6 frames and wait 1 runs 60.
    /// </summary>
    const float frame = 1 / 60f;
    /// <summary>
    /// Holds the objects Build made for the current scene, keyed by name. Unlike GameObject.Find,
    /// this also reaches inactive objects, which show needs. If a name is used twice, the later
    /// object is kept.
    /// </summary>
    readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();

    /// <summary>Starts a run on the Menu screen, with empty prefs and the given SDK channel.</summary>
    public Host(string channel = "none")
    {
        PlayerPrefs.values.Clear();
        Time.timeScale = 1;
        Time.time = 0;
        Constant.instance = new Constant { channel = channel };
        Engine.buildScene = Build;
        Run("load Menu");
    }

    public static void Main(string[] args)
    {
        var host = new Host(args.Length > 0 ? args[0] : "none");
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // A failing command prints its message and the loop goes on reading. A call made
            // through reflection wraps the script's exception, so the inner exception's message is
            // the one shown.
            try { host.Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
    }

    /// <summary>
    /// Invariant culture is used so that 0.1 parses the same way under any locale.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    public void Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case "load":
                // The scene is built at the end of the first frame and started in the second.
                SceneManager.LoadScene(w[1]);
                Engine.Frame(frame);
                Engine.Frame(frame);
                break;
            case "back":
                Engine.Frame(frame, KeyCode.Escape);
                break;
            case "click":
                // The form is click Type Method [Object]. The type is looked up in the scripts'
                // assembly, and the instance is the first one found on an active object. A method
                // with parameters gets one argument: the active object named by the fourth word.
                // For example, click RefillEnergyPopUp RefillWithCash RefillButton passes the
                // RefillButton object.
                var type = typeof(NavigateBack).Assembly.GetType(w[1]);
                var target = type == null ? null : UnityEngine.Object.FindObjectOfType(type);
                var method = target?.GetType().GetMethod(w[2]);
                if (method == null) { Console.WriteLine("no active " + w[1] + " with " + w[2]); break; }
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { GameObject.Find(w[3]) });
                Engine.Frame(frame);
                break;
            case "show":
            case "hide":
                if (!made.TryGetValue(w[1], out var shown)) { Console.WriteLine("no object " + w[1]); break; }
                shown.SetActive(w[0] == "show");
                Engine.Frame(frame);
                break;
            case "aim":
                // The drag is applied for exactly one frame and then cleared.
                var aim = UnityEngine.Object.FindObjectOfType<RotationController>();
                aim.Aim(new Vector2(F(w[1]), F(w[2])));
                Engine.Frame(frame);
                aim.Aim(new Vector2(0, 0));
                break;
            case "alert":
                // Only sets the flag and runs no frame. GameManager.Start clears the flag, so this
                // command must come after a level has loaded.
                GameManager.sendAlert = true;
                break;
            case "pref":
                // The second word picks the value type. For a string, every word after the key is
                // joined with single spaces, so runs of spaces collapse to one.
                if (w[1] == "int") PlayerPrefs.SetInt(w[2], int.Parse(w[3]));
                else if (w[1] == "float") PlayerPrefs.SetFloat(w[2], F(w[3]));
                else PlayerPrefs.SetString(w[2], string.Join(' ', w.Skip(3)));
                break;
            case "wait":
                // Rounds to whole frames, so a wait shorter than half a frame runs none.
                for (int i = (int)MathF.Round(F(w[1]) / frame); i > 0; i--) Engine.Frame(frame);
                break;
            case "state":
                // Prints the scene and time scale, then the prefs sorted by key. It then prints
                // each active object from made, with its text, image alpha, playing clip or view
                // rotation.
                Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", timeScale " + Time.timeScale);
                foreach (var p in PlayerPrefs.values.OrderBy(p => p.Key)) Console.WriteLine("pref " + p.Key + " = " + p.Value);
                foreach (var o in made.Values.Where(o => o.activeInHierarchy))
                    Console.WriteLine(o.name
                        + (o.GetComponent<Text>() is Text t ? " \"" + t.text + "\"" : "")
                        + (o.GetComponent<Image>() is Image image ? " alpha " + image.alpha : "")
                        + (o.GetComponent<AudioSource>() is AudioSource a && a.isPlaying ? " playing " + a.clip.name : "")
                        + (o.GetComponent<RotationController>() ? " rotation " + o.transform.localRotation : ""));
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    GameObject Make(string name, GameObject parent = null) => made[name] = new GameObject(name, parent);

    T Add<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    /// <summary>The objects of each scene, with the fields that the inspector would set.</summary>
    void Build(string scene)
    {
        Console.WriteLine("scene " + scene);
        // Runs inside Engine.Frame while building is set. Because of that, SetActive here sends no
        // messages, and nothing wakes until the whole scene exists. Every scene gets a
        // NavigateBack.
        made.Clear();
        Add<NavigateBack>("NavigateBack");
        switch (scene)
        {
            case "Menu":
                Add<MainMenu>("MainMenu");
                var quit = Add<QuitPage>("QuitPage");
                quit.quitPage = Make("QuitConfirmation", quit.gameObject);
                Add<PrefSetUpManager>("PrefSetUpManager");
                Music();
                // Both counters use the same script; only SessionCount sets isSessionNavteCount.
                Add<Text>("SessionCount").gameObject.AddComponent<Session_N_PageNav_CountDisplay>().isSessionNavteCount = true;
                Add<Text>("PageNavigationCount").gameObject.AddComponent<Session_N_PageNav_CountDisplay>();
                break;
            case "Settings":
                var settings = Add<Settings>("Settings");
                settings.totalMoneyTxt = Add<Text>("Coins");
                settings.dot = Make("Dot");
                settings.dot.AddComponent<RectTransform>();
                // Eight x positions for the dot, 60 apart, from -210 to 210.
                settings.dotPos = new float[] { -210, -150, -90, -30, 30, 90, 150, 210 };
                break;
            case "LevelSelection":
                Add<LevelSelection>("LevelSelection").totalCoinsTxt = Add<Text>("Coins");
                Energy();
                break;
            case "GunSelection":
                Add<GunSelection>("GunSelection").totalMoneyTxt = Add<Text>("Coins");
                Energy();
                break;
            case "Loading":
                Add<Loading>("Loading");
                break;
            case "Store":
            case "LevelCompleted":
            case "LevelFailed":
                break;
            default:
                // Any other scene name, such as Level1, builds a level.
                var manager = Add<GameManager>("GameManager");
                manager.mainHelicopter = Make("Helicopter");
                var aim = Add<RotationController>("HelicopterView", manager.mainHelicopter);
                aim.clamXMax = 15;
                aim.clamYMin = -60;
                aim.clamYMax = 60;
                manager._hud = Make("HUD");
                manager._hud.AddComponent<HUD>().bloodSplatter = Add<Image>("BloodSplatter", manager._hud).gameObject;
                Add<Pause>("Pause").pausePage = Make("PausePage");
                Add<QuitIngame>("QuitIngame").quitPage = Make("QuitIngamePage");
                // The gun is a child of ShipTank. Each Play on its AudioSource prints "ShipTankGun
                // plays shot", which is the line the tests count.
                var gun = Make("ShipTankGun", Add<ShipTank>("ShipTank").gameObject);
                gun.AddComponent<EnemyShoot>();
                gun.AddComponent<AudioSource>().clip = new AudioClip { name = "shot" };
                Music();
                break;
        }
    }

    void Music()
    {
        var music = Add<playBgSound>("Music");
        music.a = new AudioClip { name = "a" };
        music.b = new AudioClip { name = "b" };
        music.vol = 1;
    }

    void Energy()
    {
        var popup = Add<RefillEnergyPopUp>("RefillEnergyPopUp");
        popup.BuyEnergyStuff = Make("BuyEnergyStuff", popup.gameObject);
        popup.EnergyFilledStuff = Make("EnergyFilledStuff", popup.gameObject);
        popup.videoBtn = Make("VideoButton", popup.gameObject);
        popup.noMoney = Make("NoMoney", popup.gameObject);
        popup.noMoney.SetActive(false);
        Add<Text>("RefillButtonText", Make("RefillButton", popup.BuyEnergyStuff)).text = "Refill";
        // The claim popup starts inactive, so only the show command brings it up.
        Add<TutorialCompleteClaim>("TutorialCompleteClaim").gameObject.SetActive(false);
        Add<Text>("EnergyBar").gameObject.AddComponent<TotalEnergy>();
    }
}
