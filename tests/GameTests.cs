/*
 * Drives the game through Program.Scene and Play, then checks its fields, texts, buttons and the
 * animator triggers left pending. The stub's frame list and Time are static and never reset, so
 * every scene built here joins one shared loop and keeps getting Update calls in later tests.
 * Delays are therefore measured from each test's own Play calls.
 */
using UnityEngine;
using Xunit;
using static Program;

public class GameTests
{
    /// <summary>
    /// Clue A lies straight along the camera's default forward axis (0,0,1); B and C sit to either
    /// side, 300 away like A.
    /// </summary>
    static readonly (string, Vector3)[] Clues = { ("A", new(0, 0, 300)), ("B", new(300, 0, 0)), ("C", new(-300, 0, 0)) };

    [Fact]
    public void GuideSplashFadesOutAfterItsDelayAndReenablesSearch()
    {
        var (g, _) = Scene(Clues);
        var (s, a) = (g.GuideSplash.GetComponent<CanvasGroup>(), g.GuideSplash.GetComponent<Animator>().triggers);
        g.enableSearch = false;
        // No trigger after 2.9 s but one after 3.1 s, so the splash's delay falls between them;
        // search comes back only within the next 2 s.
        Play(2.9f);
        Assert.Empty(a);
        Play(0.2f);
        Assert.Contains("FadeOut", a);
        Assert.False(s.interactable || s.blocksRaycasts);
        Assert.True(s.GetComponent<AudioSource>().isPlaying);
        Assert.False(g.enableSearch);
        Play(2);
        Assert.True(g.enableSearch);
    }

    [Fact]
    public void GuideSplashWithoutControllerLeavesSearchAlone()
    {
        var (g, _) = Scene(Clues);
        g.GuideSplash.Controller = g.GuideSplashBG.Controller = null;
        g.enableSearch = false;
        Play(6);
        Assert.False(g.enableSearch);
    }

    [Fact]
    public void CrosshairFillsWithTheAim()
    {
        var (g, _) = Scene(Clues);
        Play(1);
        // The third argument is a count of decimal places, so any fill that rounds to 0.37 passes.
        Assert.Equal(0.37, g.Crosshair.fillAmount, 2);
        g.mainCam.transform.position = new(0, 0, 40);
        Play(1);
        Assert.Equal(0.5, g.Crosshair.fillAmount, 2);
        Assert.Equal(new[] { "Low" }, g.CrosshairAnim.triggers);
        g.mainCam.transform.position = new(0, 0, 240);
        Play(0.1f);
        Assert.Equal(1, g.Crosshair.fillAmount);
        Assert.Contains("High", g.CrosshairAnim.triggers);
    }

    [Fact]
    public void HoldingTheAimOnAClueFindsIt()
    {
        var (g, _) = Scene(Clues);
        Play(6);
        g.mainCam.transform.position = new(0, 0, 290);
        // The aim now rests on A; holding 2.9 s is not enough to find it, holding 3.2 s is.
        Play(2.9f);
        Assert.False(g.targets[0].Found);
        Play(0.3f);
        Assert.True(g.targets[0].Found);
        Assert.Equal("2", g.dText.text);
        Assert.Equal("Encore     indices à trouver", g.dText2.text);
        Assert.Equal("A", g.dImage.sprite.name);
        Assert.All(new[] { g.Black, g.Item }, a => Assert.Equal(new[] { "FadeIn" }, a.triggers));
        Assert.False(g.enableSearch);
        Play(8);
        Assert.All(new[] { g.Item, g.Black, g.end }, a => Assert.Contains("FadeOut", a.triggers));
        Assert.True(g.enableSearch);
    }

    [Fact]
    public void HoldTimerStartsOverWhenTheAimLeavesAndOneClueLeftIsSingular()
    {
        // Clues[..2] keeps only A and B, so one clue is left once A is found.
        var (g, _) = Scene(Clues[..2]);
        var cam = g.mainCam.transform;
        Play(6);
        cam.position = new(0, 0, 290);
        Play(2);
        cam.position = new(0, 0, 40);
        // Two frames off the clue: the holds around this step add up to 4 s, yet A stays unfound
        // until 1.1 s more, so the hold counts only from when the aim came back.
        Play(0.1f);
        cam.position = new(0, 0, 290);
        Play(2);
        Assert.False(g.targets[0].Found);
        Play(1.1f);
        Assert.Equal("1", g.dText.text);
        Assert.Equal("Encore        indice à trouver", g.dText2.text);
    }

    [Fact]
    public void LastClueShowsTheEndScreenThenTheButtons()
    {
        var (g, _) = Scene(Clues[..1]);
        Play(6);
        g.mainCam.transform.position = new(0, 0, 290);
        // With a single clue, finding it leads to the end screen, and the buttons appear only
        // after that screen fades out.
        Play(11.2f);
        Assert.Equal("Tous les indices ont été découverts", g.dText2.text);
        Assert.Equal(new[] { "FadeIn" }, g.end.triggers);
        Assert.Contains("FadeOut", g.Item.triggers);
        Assert.False(g.enableSearch || g.ReplayButton.activeSelf);
        Play(8);
        Assert.Contains("FadeOut", g.end.triggers);
        Assert.True(g.enableSearch);
        Assert.All(new[] { g.ReplayButton, g.ReplayButton2, g.QuitButton, g.QuitButton2 }, b => Assert.True(b.activeSelf));
    }

    [Fact]
    public void ReplayHidesCluesAndButtonsBehindTheGuideSplashes()
    {
        var (g, _) = Scene(Clues);
        Play(6);
        // Found is set directly here, skipping the hold, and Replay must clear it on every target.
        foreach (var t in g.targets) t.Found = true;
        Play(0.1f);
        g.Replay();
        Assert.DoesNotContain(g.targets, t => t.Found);
        Assert.False(g.ReplayButton.activeSelf || g.QuitButton2.activeSelf);
        Assert.All(new[] { g.GuideSplash, g.GuideSplashBG }, s => Assert.Equal(new[] { "FadeIn" }, s.GetComponent<Animator>().triggers));
        // Search stays off for 8.1 s behind the splashes and is back within 2 s more.
        Play(8.1f);
        Assert.False(g.enableSearch);
        Play(2);
        Assert.True(g.enableSearch);
    }

    [Fact]
    public void QuitRaisesQuitting()
    {
        bool quit = false;
        // The handler stays on the static event after this test ends.
        Application.quitting += () => quit = true;
        Scene(Clues).game.QuitApp();
        Assert.True(quit);
    }

    [Fact]
    public void TitleSplashFadesOutOnce()
    {
        var (_, t) = Scene(Clues);
        var (s, a) = (t.GetComponent<CanvasGroup>(), t.GetComponent<Animator>());
        t.SplashFadeOut();
        Assert.Contains("FadeOut", a.triggers);
        Assert.False(s.interactable || s.blocksRaycasts);
        // Once the trigger is cleared, a second call adds none, so the title fades out only once.
        a.ResetTrigger("FadeOut");
        t.SplashFadeOut();
        Assert.Empty(a.triggers);
    }
}
