using UnityEngine;
using Xunit;
using static Program;

public class GameTests
{
    static readonly (string, Vector3)[] Clues = { ("A", new(0, 0, 300)), ("B", new(300, 0, 0)), ("C", new(-300, 0, 0)) };

    [Fact]
    public void HoldingTheAimOnAClueFindsIt()
    {
        var (g, _) = Scene(Clues);
        Play(6);
        g.mainCam.transform.position = new(0, 0, 290);
        Play(2.9f);
        Assert.False(g.targets[0].Found);
        Play(0.3f);
        Assert.True(g.targets[0].Found);
        Assert.Equal("2", g.dText.text);
        Assert.Equal("Encore     indices à trouver", g.dText2.text);
    }
}
