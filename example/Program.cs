// The start: a short console program that plays the Unity player's part for the game's scripts on
// the UnityEngine stand-in. The engine scenes are not in the repository, so each scene is built here
// in code, with the fields that the Inspector would set; 1 to 9 share one made-up level layout.
// Each typed command is followed by one frame, and what the frame shows is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Runs as a loop of frames: each command from standard input ends in one frame, and a scene change
/// asked for during a frame is built and shown before that frame is printed.
/// </summary>
public static class Program
{
    /// <summary>
    /// The build index of the scene shown.
    /// </summary>
    public static int scene;

    /// <summary>
    /// The on-screen buttons of the scene, by object name, with what their press calls.
    /// </summary>
    private static readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>();

    public static void Main()
    {
        // Scene 0 is only requested here; the frame that Start runs builds it, so the first output
        // is the menu's first frame.
        Start(0);
        string line;
        // Ends on end of input or once a script calls Application.Quit.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Step(line);
        }
    }

    /// <summary>
    /// Loads the scene and shows its first frame.
    /// </summary>
    public static void Start(int index)
    {
        // LoadScene only records the index; the FinishLoad inside Frame unloads the objects that
        // were not kept, and Load then builds the scene.
        SceneManager.LoadScene(index);
        Frame(false, 0, 0, "");
    }

    /// <summary>
    /// Carries out one command, then runs one frame and prints it.
    /// </summary>
    public static void Step(string command)
    {
        // At most four parts, so text typed after a click's coordinates keeps its spaces: "click
        // 10 20 Ann Lee" gives click, 10, 20 and "Ann Lee".
        string[] words = command.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        // A line of one word or none gets an empty verb, which falls to the usage text and never
        // reads words[1].
        string verb = words.Length > 1 ? words[0] : "";
        // Find returns only an active object, so a hidden object cannot be clicked, hovered or
        // pressed.
        GameObject target = verb == "" ? null : GameObject.Find(words[1]);
        // Only wait advances time; every other command runs its frame with zero seconds.
        Time.deltaTime = verb == "wait" ? Number(words[1]) : 0;
        switch (verb)
        {
            // Three or more words make a screen click that goes to the OnGUI controls, not to an
            // object; Frame is run with it here, hence the return.
            case "click" when words.Length > 2:
                Frame(true, Number(words[1]), Number(words[2]), words.Length > 3 ? words[3] : "");
                return;
            case "click":
                // As in Unity, only an object with an enabled collider gets the click.
                if (target?.GetComponent<PolygonCollider2D>()?.enabled == true)
                {
                    target.SendMessage("OnMouseUp");
                }
                break;
            case "hover":
                target?.SendMessage("OnMouseOver");
                break;
            case "leave":
                target?.SendMessage("OnMouseExit");
                break;
            case "press":
                if (target != null && buttons.TryGetValue(target.name, out Action press))
                {
                    press();
                }
                break;
            case "wait":
                break;
            default:
                Console.WriteLine("commands: click X Y [TEXT], click NAME, hover NAME, leave NAME, press NAME, wait SECONDS");
                break;
        }
        // Runs after every command except a coordinate click, even an unknown one.
        Frame(false, 0, 0, "");
    }

    private static float Number(string word)
    {
        // Invariant culture, so "0.5" parses the same everywhere; text that is not a number throws
        // out of Step and ends the loop.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Update, then OnGUI with the click, on the active objects; then the scene load that was asked
    /// for, and the new scene's first frame; else OnGUI's repaint pass, as Unity makes after an event.
    /// Then prints the frame.
    /// </summary>
    private static void Frame(bool click, float x, float y, string typed)
    {
        // Every active object gets Update before any gets OnGUI.
        Send("Update");
        GUI.NewPass(click, x, y, typed);
        Send("OnGUI");
        // Covers a load asked for by the command or by any script during this frame.
        int index = SceneManager.FinishLoad();
        if (index >= 0)
        {
            // The old objects are already gone, so the old scene's state is never printed.
            Load(index);
            // Zeroed so the wait that caused the load is not spent again in the new scene's first
            // Update.
            Time.deltaTime = 0;
            Frame(false, 0, 0, "");
            return;
        }
        if (click)
        {
            // NewPass clears drawn, so this repaint leaves the controls as they stand after the
            // click, such as a flipped toggle or added text.
            GUI.NewPass(false);
            Send("OnGUI");
        }
        // Newlines are escaped so each drawn control prints on one line.
        GUI.drawn.ForEach(d => Console.WriteLine(d.Replace("\n", "\\n")));
        // A SpriteRenderer is read through its sprite's name, so every renderer built here needs a
        // sprite set.
        foreach (GameObject o in Object.FindObjectsOfType<GameObject>())
        {
            Text text = o.GetComponent<Text>();
            SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
            Animator animator = o.GetComponent<Animator>();
            Console.WriteLine($"[{o.name}]" + (text == null ? "" : $" \"{text.text}\"") +
                (sprite == null ? "" : " sprite " + sprite.sprite.name) +
                (animator?.playedState == null ? "" : " playing " + animator.playedState) +
                (o.GetComponent<AudioSource>()?.isPlaying == true ? " sound on" : ""));
        }
        Console.WriteLine();
    }

    private static void Send(string message)
    {
        // FindObjectsOfType returns an array, so an object made during this loop gets the message
        // only next frame, and one destroyed during it still gets it.
        foreach (GameObject o in Object.FindObjectsOfType<GameObject>())
        {
            o.SendMessage(message);
        }
    }

    /// <summary>
    /// Builds the scene, then calls Awake, then Start, on its objects.
    /// </summary>
    private static void Load(int index)
    {
        scene = index;
        Console.WriteLine($"== scene {index}");
        // The old scene's button objects are gone, so their actions are dropped too.
        buttons.Clear();
        List<GameObject> before = new List<GameObject>(Object.FindObjectsOfType<GameObject>());
        if (index == 0)
        {
            BuildMenu();
        }
        else if (index == 10)
        {
            BuildScore();
        }
        else
        {
            // Every index other than 0 and 10 builds a level.
            BuildLevel(index);
        }
        // Objects the build leaves inactive are not found, so they get neither Awake nor Start.
        List<GameObject> built = new List<GameObject>(Object.FindObjectsOfType<GameObject>());
        built.RemoveAll(before.Contains);
        built.ForEach(o => o.SendMessage("Awake"));
        built.ForEach(o => o.SendMessage("Start"));
    }

    private static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    private static void BuildMenu()
    {
        Menu menu = Add<Menu>("Menu");
        menu.GUISkin = new GUISkin { name = "skin" };
        menu._checkmark = new Texture2D { name = "checkmark" };
        menu._cross = new Texture2D { name = "cross" };
        menu._blurImage = new GameObject("BlurImage");
    }

    private static void BuildLevel(int n)
    {
        // Scene 1 sets pasteMinutes to 0 and every other level sets 5.
        Add<TimerCheck>("Timer").pasteMinutes = n == 1 ? 0 : 5;
        ButtonClick overlay = Add<ButtonClick>("ContinueButton");
        overlay.gameObject.SetActive(false);
        // Pressable only once a script activates the object.
        buttons["ContinueButton"] = overlay.LoadScene;
        overlay.SceneID = n + 1;
        overlay.sceneID2 = 10;
        overlay._continueImage = overlay.gameObject;
        overlay._errorButton = new GameObject("ErrorButton");
        buttons["ErrorButton"] = overlay.Fold;
        overlay._errorImage = new GameObject("ErrorImage");
        overlay._errorText = Add<Text>("ErrorText").gameObject;
        overlay._blurImage = new GameObject("BlurImage");
        overlay.choices = new GameObject("Choices");
        // These start hidden, so Find and the printed frame skip them until a script calls
        // SetActive(true).
        foreach (GameObject o in new[] { overlay._errorButton, overlay._errorImage, overlay._errorText, overlay._blurImage })
        {
            o.SetActive(false);
        }
        // Must exist before Choice runs, which finds it by name.
        Add<Animator>("Canvas");
        Text clock = Add<Text>("Clock");
        Text info = Add<Text>("Info");
        ClickObject right = Choice("Right", overlay, clock, info, 10, 0, 5, "Верно! Потрачено ", "");
        ClickObject wrong = Choice("Wrong", overlay, clock, info, 0, 5, 15, "Ошибка! Вы потеряли ", $"Сцена {n}: неверный выбор");
        wrong.wrongway = true;
        // Each choice has its own AudioSource; both choices share the first choice's as RightAudio
        // and the second's as ErrorAudio.
        right.RightAudio = wrong.RightAudio = right.GetComponent<AudioSource>();
        right.ErrorAudio = wrong.ErrorAudio = wrong.GetComponent<AudioSource>();

        GameObject speaker = new GameObject("Speaker");
        speaker.AddComponent<Animator>();
        speaker.AddComponent<Anim>();
        // All four components share one object, so any of them can reach the others through
        // GetComponent.
        TextController speech = speaker.AddComponent<TextController>();
        speech.speech = speaker.AddComponent<Text>();
        speech.speechText = new[] { $"Сцена {n}. Что вы выберете?", "Время идёт!" };
        buttons["MenuButton"] = Add<LoadScene>("MenuButton").loadScene;
        if (n == 1)
        {
            AudioSource music = Add<AudioSource>("Аудио Фон");
            music.gameObject.AddComponent<AudioControl>();
            music.Play();
            // An object with no components; it exists only so that "press StopMusic" finds an
            // active object of that name.
            new GameObject("StopMusic");
            buttons["StopMusic"] = music.GetComponent<AudioControl>().StopMusic;
        }
        if (n == 3)
        {
            // The collider lets "click Scene3Logic" reach its OnMouseUp.
            Add<Scene3Logic>("Scene3Logic").gameObject.AddComponent<PolygonCollider2D>();
        }
    }

    private static ClickObject Choice(string name, ButtonClick overlay, Text clock, Text info, int time, int easy, int hard, string text, string score)
    {
        ClickObject choice = Add<ClickObject>(name);
        choice.timertext = clock;
        choice.time = time;
        choice.easyPenaltyTime = easy;
        choice.hardPenaltyTime = hard;
        choice.wrongtext = text;
        choice.wrongTextScore = score;
        choice._errorImage = overlay._errorImage;
        choice._errorButton = overlay._errorButton;
        choice._errorText = overlay._errorText;
        choice._continueButton = overlay.gameObject;
        choice._blurImage = overlay._blurImage;
        choice.choices = overlay.choices;
        choice.Canvas = GameObject.Find("Canvas");
        choice.gameObject.AddComponent<AudioSource>();
        // Without an enabled collider, Step's click by name is never delivered.
        choice.gameObject.AddComponent<PolygonCollider2D>();
        OnHovered hovered = choice.gameObject.AddComponent<OnHovered>();
        hovered.status = new[] { new Sprite { name = name + "-0" }, new Sprite { name = name + "-1" } };
        hovered.infoText = $"{name}: {time} мин.";
        hovered.info = info;
        // Starts on status[0]; the printed frame shows which of the two sprites is current.
        choice.gameObject.AddComponent<SpriteRenderer>().sprite = hovered.status[0];
        return choice;
    }

    private static void BuildScore()
    {
        ScoreInfo score = Add<ScoreInfo>("Score");
        score._name = Add<Text>("Name");
        score._school = Add<Text>("School");
        score._age = Add<Text>("Age");
        score._class = Add<Text>("Class");
        score._timeRemaining = Add<Text>("TimeLeft");
        score._wrongAnswers = Add<Text>("WrongAnswers");
        // The only button of this scene; "press StartButton" calls LoadStart.
        buttons["StartButton"] = Add<ButtonClick>("StartButton").LoadStart;
    }
}
