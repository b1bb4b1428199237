using System;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Visual.FadeScreen;
using UnityEngine;
using Xunit;

/// <summary>
/// The pipe game (cap3game3): a click turns a piece 90 degrees; a route connected from the good
/// station moves bubu along it and on to the next level, one from another station costs a life.
/// </summary>
public class PipeGameTests
{
    // Each level's route pieces: name, the rotation that connects it and its period (a straight
    // piece looks the same turned by 180 degrees).
    private static readonly string[][] Routes =
    {
        new[] { "p00 0 180", "p01 0 360", "p11 180 360" },
        new[] { "p00 0 360", "p10 180 360", "p11 0 180", "p12 270 360", "p02 90 360" }
    };

    /// <summary>
    /// Loads the game with a fixed seed (no level starts already connected) and lets the first
    /// level's Awake scramble its pieces.
    /// </summary>
    private static void Load()
    {
        UnityEngine.Random.InitState(7);
        Play.Run("cap3game3", "wait 0.1");
    }

    /// <summary>
    /// The clicks that turn the level's route pieces into place (read from their rotations), then
    /// the given commands.
    /// </summary>
    private static string[] Connect(int level, params string[] after)
    {
        List<string> commands = new List<string>();
        foreach (string piece in Routes[level])
        {
            string[] p = piece.Split(' ');
            int period = int.Parse(p[2]);
            float turn = ((int.Parse(p[1]) - Host.Find(p[0]).transform.eulerAngles.z) % period + period) % period;
            for (int i = 0; i < Math.Round(turn / 90); i++)
            {
                commands.Add("click " + p[0]);
            }
        }
        commands.AddRange(after);
        return commands.ToArray();
    }

    /// <summary>
    /// Sets whether the live level's first pipe comes from the good station (false: the level
    /// becomes a variant fed from another station).
    /// </summary>
    private static void FirstPipeFromGoodStation(bool good)
    {
        Host.Find("p00").GetComponent<PipeElement>()._startsFromGoodStation = good;
    }

    [Fact]
    public void SolvingBothLevelsWins()
    {
        Load();
        string text = Play.Run(null, Connect(0, "wait 5"));
        Assert.Null(Host.Find("level1"));
        Assert.NotNull(Host.Find("level2"));
        text += Play.Run(null, Connect(1, "wait 2.5"));
        Assert.Contains("END GAME GOOD!", text);
        Assert.Contains("movie c3o3g.mp4", text);
        Assert.Null(UnityEngine.Object.FindObjectOfType<PipeLevel>());
    }

    [Fact]
    public void OnlyARouteFromTheGoodStationMovesOn()
    {
        Load();
        FirstPipeFromGoodStation(false);
        string text = Play.Run(null, Connect(0));
        Assert.Contains("Bad1", text);
        Assert.Null(Host.Find("life3"));
        Assert.NotNull(Host.Find("bubu/sad"));
        Play.Run(null, "wait 1");
        Assert.NotNull(Host.Find("bubu/normal"));

        // A broken route (its middle piece turned away) does nothing.
        text = Play.Run(null, "click p01", "wait 1");
        Assert.DoesNotContain("Bad1", text);
        Assert.DoesNotContain("Good!", text);
        Assert.NotNull(Host.Find("life2"));

        // The same route from the good station moves bubu on to the next level.
        FirstPipeFromGoodStation(true);
        text = Play.Run(null, "click p01", "click p01", "click p01");
        Assert.Contains("Good!", text);
        Assert.NotNull(Host.Find("bubu/happy"));
        Play.Run(null, "wait 5");
        Assert.NotNull(Host.Find("level2"));
        Assert.NotNull(Host.Find("life2"));
    }

    [Fact]
    public void LastLifeLoadsTheBadMovie()
    {
        Load();
        FirstPipeFromGoodStation(false);
        // Every recheck of the connected route (a click on the idle piece p10) costs a life.
        string text = Play.Run(null, Connect(0, "click p10", "click p10", "wait 0.5"));
        Assert.Contains("movie c3o3b.mp4", text);
    }

    [Fact]
    public void TheLastLevelEndsWithoutFadingOnToAnother()
    {
        Load();
        // The first level plays as the last one.
        UnityEngine.Object.FindObjectOfType<PipeGameMain>()._currentLevelIndex = 1;
        string text = Play.Run(null, Connect(0));
        for (int i = 0; i < 300 && !text.Contains("END GAME GOOD!"); i++)
        {
            text += Play.Run(null, "wait 0.02");
        }

        // In the frame of die(1) no fade towards a level past the end has started.
        Assert.Contains("END GAME GOOD!", text);
        Assert.Equal(0, UnityEngine.Object.FindObjectOfType<FadeScreen>().GetComponent<SpriteRenderer>().DOKill());
    }

    [Fact]
    public void DoFillDrawsTheRouteAsSegmentsUnderLineHolder()
    {
        Load();
        Play.Run(null, Connect(0));
        PipeGamePoint point = UnityEngine.Object.FindObjectOfType<PipeGamePoint>();

        point.StartCoroutine(point.DoFill());
        Play.Run(null, "wait 2.1");

        // Start station, three pipes and the end station: four segments, the last one at the end.
        Transform holder = Host.Find("lineHolder").transform;
        Assert.Equal(4, holder.childCount);
        Assert.Equal(Host.Find("level1/start").transform.position, holder.GetChild(0).GetComponent<LineRenderer>().GetPosition(0));
        Assert.Equal(Host.Find("level1/end").transform.position, holder.GetChild(3).GetComponent<LineRenderer>().GetPosition(1));
    }
}
