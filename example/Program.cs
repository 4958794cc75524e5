// Plays the Unity engine's part: builds the scene, plays frames and presses buttons.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each call makes its own GameObject. Adding a MonoBehaviour registers it with the frame loop,
    /// which runs its Awake at once, while Start waits for the next Step.
    /// </summary>
    static T Make<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// T is added last because AddComponent runs Awake immediately, so the Animator, CanvasGroup
    /// and optional AudioSource are already on the object then.
    /// </summary>
    static T Splash<T>(string name, bool music = false) where T : Component, new()
    {
        var o = new GameObject(name);
        o.AddComponent<Animator>();
        o.AddComponent<CanvasGroup>();
        if (music) o.AddComponent<AudioSource>();
        return o.AddComponent<T>();
    }

    /// <summary>
    /// Wires every field of the game before any Step, so its Start sees a complete scene. Each clue
    /// becomes a target whose sprite carries the clue's name, which the status line prints as img.
    /// </summary>
    public static (ObjectMinDst game, SplashManager title) Scene(params (string name, Vector3 at)[] clues)
    {
        var g = Make<ObjectMinDst>("Game");
        g.mainCam = Make<Camera>("Camera");
        g.targets = clues.Select(c => { var h = Make<HiddenObject>(c.name); h.transform.position = c.at; h.Img = new Sprite { name = c.name }; return h; }).ToArray();
        g.Crosshair = Make<Image>("Crosshair");
        g.dImage = Make<Image>("dImage");
        g.CrosshairAnim = Make<Animator>("CrosshairAnim");
        g.Black = Make<Animator>("Black");
        g.Item = Make<Animator>("Item");
        g.end = Make<Animator>("end");
        g.dText = Make<Text>("dText");
        g.dText2 = Make<Text>("dText2");
        g.ReplayButton = new GameObject("ReplayButton");
        g.ReplayButton2 = new GameObject("ReplayButton2");
        g.QuitButton = new GameObject("QuitButton");
        g.QuitButton2 = new GameObject("QuitButton2");
        g.GuideSplash = Splash<StartSplash>("GuideSplash", true);
        g.GuideSplashBG = Splash<StartSplash>("GuideSplashBG", true);
        g.GuideSplash.Controller = g.GuideSplashBG.Controller = g;
        return (g, Splash<SplashManager>("Title"));
    }

    public static void Play(float seconds)
    {
        // Time advances in fixed 0.05 s frames with the count rounded: 2.9 s gives 58 frames, 0.02
        // s gives none.
        for (int i = (int)Math.Round(seconds / 0.05f); i > 0; i--) MonoBehaviour.Step(0.05f);
    }

    /// <summary>
    /// Invariant culture keeps the decimal point a dot on any machine.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Main()
    {
        // The first input line lists clues as "name x y z" separated by semicolons, e.g. "A 0 0
        // 300;B 300 0 0". Repeated spaces are skipped, and a clue with fewer than four parts
        // throws.
        var (g, title) = Scene(Console.ReadLine().Split(';').Select(c => c.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            .Select(p => (p[0], new Vector3(F(p[1]), F(p[2]), F(p[3])))).ToArray());
        // Triggers stay in these sets until reset, so each status line shows every trigger still
        // pending.
        var anims = new[] { g.CrosshairAnim, g.Black, g.Item, g.end, g.GuideSplash.GetComponent<Animator>(), g.GuideSplashBG.GetComponent<Animator>(), title.GetComponent<Animator>() };
        bool quit = false;
        // Quitting ends the loop after the status line for "quit" is printed; the end of input
        // also ends it.
        Application.quitting += () => quit = true;
        for (string line; !quit && (line = Console.ReadLine()) != null;)
        {
            if (line == "replay") g.Replay();
            else if (line == "quit") g.QuitApp();
            else if (line == "click") title.SplashFadeOut();
            else
            {
                // Any other line is "x y z seconds": the camera moves, then time runs. The three
                // commands above run no frames.
                var p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                g.mainCam.transform.position = new Vector3(F(p[0]), F(p[1]), F(p[2]));
                Play(F(p[3]));
            }
            Console.WriteLine(FormattableString.Invariant($"{Time.time:F2} search={g.enableSearch} left={g.remainingObj} fill={g.Crosshair.fillAmount:F2} \"{g.dText.text}\" \"{g.dText2.text}\" img={g.dImage.sprite?.name} replay={g.ReplayButton.activeSelf} ")
                + string.Join(" ", anims.Select(a => $"{a.name}[{string.Join(",", a.triggers)}]")));
        }
    }
}
