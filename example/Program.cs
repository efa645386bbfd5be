// The start, doing Unity's part for the scripts in src/: it builds in code the objects, inspector
// values and button wiring that the game's scene would hold, runs frames, turns typed lines into
// clicks and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the built scene and the handles the host and tests reach into: the root canvas, every
/// button in creation order for lookup by name, and the managers that Screen reads.
/// </summary>
public class Scene
{
    /// <summary>
    /// Wait and Type both step the engine by this amount, so every timer advances in 1/30 s steps.
    /// </summary>
    public const float FrameTime = 1 / 30f;
    public GameObject root = new GameObject("Canvas");
    public List<Button> buttons = new List<Button>();
    public SoundManager sm;
    public UIManager ui;
    public QuestionPanel qp;
    /// <summary>
    /// Game time carried between Wait calls that did not fill a whole frame; Wait(0.05) from zero
    /// runs one frame and keeps about 0.0167 s here for the next call.
    /// </summary>
    double pending;

    public static void Main()
    {
        Scene s = Build();
        // One frame before the first print lets every enabled behaviour run Start, since
        // Engine.Frame calls Start only on behaviours that have not started yet.
        s.Wait(FrameTime);
        Console.Write(s.Screen());
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // The real time spent waiting for the line is turned into frames before the line acts,
            // so timers keep wall-clock pace while the player sits at the prompt.
            s.Wait(clock.Elapsed.TotalSeconds);
            // Restarted right after the wait, so the time spent handling the line and printing the
            // screen is counted in the next wait.
            clock.Restart();
            string said = s.Type(line.Trim());
            if (said != null)
            {
                Console.WriteLine(said);
            }
            Console.Write(s.Screen());
        }
    }

    #region Scene
    public static Scene Build()
    {
        // Set first because the Rate button builds its store address from it, as the test for that
        // button expects.
        Application.identifier = "com.example.quizgame";
        Scene s = new Scene();
        s.root.SetActive(false); // Awake and OnEnable run once the whole scene is wired, as on a scene load.

        GameObject sound = s.Obj("SoundManager", null);
        s.sm = sound.AddComponent<SoundManager>();
        // The order fixes each clip's place in the array: tests treat index 3 as the background
        // source, and Screen reads index 0's mute flag as the state of all sound.
        string[] clips = { "button", "level complete", "popup", "background", "correct", "lifeline", "answer click", "wrong button", "clock", "wrong answer" };
        // Each name gets its own AudioSource on the one SoundManager object, so sources and clips
        // pair one to one.
        s.sm.audioSource = clips.Select(name =>
        {
            AudioSource source = sound.AddComponent<AudioSource>();
            source.clip = new AudioClip(name);
            return source;
        }).ToArray();
        s.sm.bg_main = new AudioClip("bg_main");
        s.sm.bg_gameplay = new AudioClip("bg_gameplay");
        GameManager gm = s.Obj("GameManager", null).AddComponent<GameManager>();
        s.Obj("InterstitialAdTest", null).AddComponent<InterstitialAdTest>();
        s.Obj("UnityAds", null).AddComponent<UnityAds>();

        UIManager ui = s.ui = s.Obj("UIManager", null).AddComponent<UIManager>();
        GameObject menu = ui.panel_MainMenu = s.Obj("MainMenu", null);
        GameObject language = ui.panel_LanguageSelect = s.Obj("LanguageSelect", null);
        // GamePlay starts inactive, so QuestionPanel, TimePanel and the other behaviours on it
        // stay disabled until that panel is shown.
        GameObject play = ui.panel_GamePlay = s.Obj("GamePlay", null, false);
        ui.sm = s.sm;
        ui.soundOn = new Sprite("soundOn");
        ui.soundOff = new Sprite("soundOff");
        s.Obj("Logo", menu).AddComponent<Rotation>().speed = 30;
        s.Btn("Play", menu, ui.ButtonClick_Play);
        // Menu and gameplay each get a Sound button wired to the same toggle; both Images go into
        // ui.soundButton so both sprites can be switched together.
        Image menuSound = s.Btn("Sound", menu, ui.ButtonClick_SoundToggle).gameObject.AddComponent<Image>();
        s.Btn("Privacy", menu, ui.PrivacyPolicy);
        s.Btn("Rate", menu, ui.Rate);
        s.Btn("English", language, ui.ButtonClick_English);
        s.Btn("Hindi", language, ui.ButtonClick_Hindi);
        s.Btn("Back", language, ui.ButtonClick_BackFromSelectLanguage);

        // QuestionPanel sits on the GamePlay object itself, so it is enabled and disabled along
        // with that panel.
        QuestionPanel qp = s.qp = play.AddComponent<QuestionPanel>();
        qp.gm = gm;
        qp.panel_Question = s.Obj("Question", play);
        qp.text_Que = s.Label("QuestionText", qp.panel_Question);
        qp.ansButton = new List<AnswersButton>();
        for (int i = 0; i < 4; i++)
        {
            // Added with no listener because the AnswersButton must exist before its ButtonClick
            // can be wired; the names A to D are what the player types, and index i is the
            // button's place in ansButton.
            Button b = s.Btn("ABCD".Substring(i, 1), qp.panel_Question, null);
            AnswersButton answer = b.gameObject.AddComponent<AnswersButton>();
            answer.index = i;
            answer.text_answer = b.gameObject.AddComponent<Text>();
            answer.buttonImage = b.gameObject.AddComponent<Image>();
            b.onClick.AddListener(answer.ButtonClick);
            qp.ansButton.Add(answer);
        }
        qp.text_amount = s.Label("Amount", play);
        GameObject timer = s.Obj("Timer", play);
        qp.tp = timer.AddComponent<TimePanel>();
        qp.tp.panel_Time = timer;
        qp.tp.text_time = timer.AddComponent<Text>();
        qp.tp.fillImages = new[] { s.Obj("FillLeft", timer).AddComponent<Image>(), s.Obj("FillRight", timer).AddComponent<Image>() };
        qp.button_FAF = s.Btn("FAF", play, qp.ButtonClick_1_FAF);
        qp.button_OV = s.Btn("OV", play, qp.ButtonClick_2_OV);
        qp.button_FF = s.Btn("FF", play, qp.ButtonClick_3_FF);
        qp.button_CQ = s.Btn("CQ", play, qp.ButtonClick_4_CQ);
        s.Btn("Ruppe", play, qp.ButtonClick_Ruppe);
        Image playSound = s.Btn("Sound", play, ui.ButtonClick_SoundToggle).gameObject.AddComponent<Image>();
        ui.soundButton = new[] { menuSound, playSound };

        qp.panel_Confirm = s.Obj("Confirm", play);
        qp.text_ConfirmQue = s.Label("ConfirmText", qp.panel_Confirm);
        s.Btn("Yes", qp.panel_Confirm, qp.ButtonClick_YES);
        s.Btn("No", qp.panel_Confirm, qp.ButtonClick_NO);
        qp.panel_CorrectResult = s.Obj("CorrectResult", play);
        qp.text_correctAnswer = s.Label("CorrectText", qp.panel_CorrectResult);
        qp.text_amount_CorrectPanel = s.Label("CorrectAmount", qp.panel_CorrectResult);
        s.Btn("Next", qp.panel_CorrectResult, qp.ButtonClick_Next);
        qp.panel_GameOver = s.Obj("GameOver", play);
        qp.text_gameover = s.Label("GameOverText", qp.panel_GameOver);
        qp.text_gameoverWinAmount = s.Label("WinAmount", qp.panel_GameOver);
        s.Btn("Home", qp.panel_GameOver, qp.ButtonClick_Home);
        qp.panel_FAF = s.Obj("FAFPanel", play);
        qp.objFAFAnswer = s.Obj("FAFAnswer", qp.panel_FAF);
        qp.text_FAFAnswer = qp.objFAFAnswer.AddComponent<Text>();
        qp.panel_Expert = s.Obj("ExpertPanel", play);
        qp.objExpertAnswer = s.Obj("ExpertAnswer", qp.panel_Expert);
        qp.text_ExpertAnswer = qp.objExpertAnswer.AddComponent<Text>();
        qp.panel_Disble = s.Obj("Disable", play);

        // Hidden until the vote lifeline shows it.
        GameObject vote = s.Obj("Vote", play, false);
        qp.ov = vote.AddComponent<OV>();
        qp.ov.obj = vote;
        qp.ov.fillImages = new Image[4];
        qp.ov.text_percent = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            // String plus char gives the labels VoteA to VoteD, one per answer place.
            qp.ov.text_percent[i] = s.Label("Vote" + "ABCD"[i], vote);
            qp.ov.fillImages[i] = qp.ov.text_percent[i].gameObject.AddComponent<Image>();
        }

        // Sixteen amounts, one per question, matching noOfQueInGame; the ladder rows are built
        // from this same list, so Row1 reads ₹1000 and Row16 ₹70000000.
        qp.questionAmount = new List<int> { 1000, 2000, 3000, 5000, 10000, 20000, 40000, 80000, 160000, 320000, 640000, 1250000, 2500000, 5000000, 10000000, 70000000 };
        qp.noOfQueInGame = 16;
        GameObject ladder = s.Obj("Ladder", play, false);
        qp.ap = ladder.AddComponent<AmounPanel>();
        qp.ap.colorObjects = qp.questionAmount.Select((amount, i) =>
        {
            // Each row is a label with a hidden Highlight child, so AmounPanel can light one row
            // by index while the others stay off.
            GameObject highlight = s.Obj("Highlight", s.Label("Row" + (i + 1), ladder, "₹" + amount).gameObject, false);
            highlight.AddComponent<Image>().sprite = new Sprite("highlight");
            return highlight;
        }).ToArray();
        s.Btn("Close", ladder, () => ladder.SetActive(false));
        qp.normalSprite = new Sprite("normal");
        qp.correctSprite = new Sprite("correct");
        qp.wrongSprite = new Sprite("wrong");

        // Activating the root walks the whole tree once: each behaviour on an active branch now
        // gets Awake and then OnEnable with all fields above already set, while those under the
        // hidden panels keep waiting.
        s.root.SetActive(true);
        return s;
    }

    /// <summary>
    /// A null parent means the root; on a new object under the still-inactive root, setting it
    /// inactive fires no callbacks.
    /// </summary>
    GameObject Obj(string name, GameObject parent, bool active = true)
    {
        GameObject o = new GameObject(name, parent ?? root);
        o.SetActive(active);
        return o;
    }

    Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    Button Btn(string name, GameObject parent, Action click)
    {
        // Every button is recorded, including ones with no listener, so Type can find it by name.
        Button b = Obj(name, parent).AddComponent<Button>();
        if (click != null)
        {
            b.onClick.AddListener(click);
        }
        buttons.Add(b);
        return b;
    }
    #endregion

    #region Play
    /// <summary>
    /// Runs frames of 1/30 s for that much game time; what is left under a frame waits for the next call.
    /// </summary>
    public void Wait(double seconds)
    {
        for (pending += seconds; pending >= FrameTime; pending -= FrameTime)
        {
            Engine.Frame(FrameTime);
        }
    }

    /// <summary>
    /// Handles one typed line: "key A" / "key B" presses that key for a frame, a button's name clicks
    /// it. Returns what to tell the player when nothing could be clicked.
    /// </summary>
    public string Type(string line)
    {
        // Enum.TryParse succeeds only for A and B; "key C" falls through and is looked up as a
        // button name, giving "There is no button key C". The frame runs right after the press
        // because Engine.Frame clears pressed keys at its end.
        if (line.StartsWith("key ") && Enum.TryParse(line.Substring(4), out KeyCode key))
        {
            Engine.Press(key);
            Engine.Frame(FrameTime);
            return null;
        }
        if (line == "")
        {
            return null;
        }
        // Names repeat, as Sound does on two panels, so a visible match wins; the hidden one is
        // the fallback so the player hears that it is hidden rather than missing.
        Button b = buttons.FirstOrDefault(x => x.gameObject.name == line && x.gameObject.activeInHierarchy)
            ?? buttons.FirstOrDefault(x => x.gameObject.name == line);
        if (b == null)
        {
            return "There is no button " + line;
        }
        if (!b.gameObject.activeInHierarchy)
        {
            return line + " is hidden";
        }
        if (!b.interactable)
        {
            return line + " is not interactable";
        }
        // Runs every listener added to the button, in the order added.
        b.onClick.Invoke();
        return null;
    }

    public string Screen()
    {
        StringBuilder screen = new StringBuilder("----\n");
        Show(root, 0, screen);
        // Names every source flagged as playing; the mute note comes only from source 0, which
        // stands for all because the toggle mutes them together.
        screen.AppendLine("Playing: " + string.Join(", ", sm.audioSource.Where(a => a.isPlaying).Select(a => a.clip.name))
            + (sm.audioSource[0].mute ? " | sound muted" : " | sound on"));
        return screen.ToString();
    }

    // One line for each active object that shows something, indented by its depth.
    void Show(GameObject o, int depth, StringBuilder screen)
    {
        // Recursion starts at the root and stops at any inactive object, so reaching an object
        // means all its ancestors are active and checking activeSelf is enough.
        if (!o.activeSelf)
        {
            return;
        }
        List<string> parts = new List<string>();
        // Parts come in the order the components were added; Transform shows nothing and is
        // skipped.
        foreach (Component c in o.components)
        {
            if (c is Text text)
            {
                parts.Add("\"" + text.text + "\"");
            }
            else if (c is Button b)
            {
                parts.Add("[" + o.name + (b.interactable ? "]" : " (off)]"));
            }
            else if (c is Image image)
            {
                parts.Add((image.sprite == null ? "" : image.sprite.name + " ") + "fill " + image.fillAmount.ToString("0.00"));
            }
            else if (c is Rotation)
            {
                // Only objects with a Rotation print their angle, rounded to whole degrees.
                parts.Add("z " + o.transform.eulerAngles.z.ToString("0"));
            }
        }
        if (parts.Count > 0)
        {
            screen.AppendLine(new string(' ', 2 * depth) + o.name + ": " + string.Join(" ", parts));
        }
        foreach (GameObject child in o.children)
        {
            Show(child, depth + 1, screen);
        }
    }
    #endregion
}
