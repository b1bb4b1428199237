/*
 * These tests play four games through the host. Each helper reads the live scene or the game
 * component to find the right or the wrong click, and each test either plays rounds until an end
 * movie prints or counts lives after wrong clicks. Lives are counted by which lives/lifeN objects
 * still exist. ClickTheCorrectArea's question is read from the host's printed "Asking for: " line,
 * so the text printed so far is passed into the answer helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

/// <summary>
/// ClickTheCorrectArea (cap2game1), CraftsmenGame (cap2game2), FindTheRightSquarel (cap2game3) and
/// FruitJoinGame (cap3game2), played through the host: a win each, then lives and hover.
/// </summary>
public class SceneGroup2Tests
{
    // Plays the right answers, each followed by a pause, until the end movie shows.
    private static string PlayToEnd(string scene, Func<string, IEnumerable<string>> right, string pause)
    {
        string output = Play.Run(scene);
        // Each round gets the text printed so far, so the helper can read the latest question; the
        // loop stops once any "movie " line appears, and after at most 30 rounds.
        for (int i = 0; i < 30 && !output.Contains("movie "); i++)
        {
            output += Play.Run(null, right(output).Append(pause).ToArray());
        }
        return output;
    }

    private static int Lives()
    {
        // Only the lives still present are found, so each lost life lowers the count from 3.
        return Enumerable.Range(1, 3).Count(i => Host.Find("lives/life" + i) != null);
    }

    // ClickTheCorrectArea: the area asked last, or the current picture's other areas.
    private static string Asked(string output)
    {
        // The last matching line is the current question; Last throws if none was printed, and
        // Trim removes a trailing carriage return left by splitting on '\n'.
        string line = output.Split('\n').Last(l => l.StartsWith("Asking for: "));
        return line.Substring("Asking for: ".Length).Trim();
    }

    private static string[] WrongAreas(string output)
    {
        ClickTheCorrectArea game = UnityEngine.Object.FindObjectOfType<ClickTheCorrectArea>();
        // The area definition is picked by the current picture's index; every clickable target of
        // it except the asked one is a wrong answer.
        AreaDefinition area = game.areaDefinitions[game._pictureSequence.CurrentChildIndex];
        return area._clickableTargets.Select(t => t.name).Where(n => n != Asked(output)).ToArray();
    }

    // CraftsmenGame: the shown tool pictures of the asked trade (right) or of the others.
    private static string[] Tools(bool right)
    {
        // A tools sequence counts as right when its current index equals the craftsman's index;
        // the name to click is the current child of the nested sequence inside it.
        int trade = UnityEngine.Object.FindObjectOfType<CraftsmenGame>()._craftsmen.CurrentChildIndex;
        return Simulation.SceneRoots().Where(r => r.name == "tools")
            .Select(r => r.GetComponent<ObjectSequence>())
            .Where(s => (s.CurrentChildIndex == trade) == right)
            .Select(s => s.CurrentChild.GetComponent<ObjectSequence>().CurrentChild.name).ToArray();
    }

    // FindTheRightSquarel: the bottom squirrels that show the top one (right) or not.
    private static string[] Bottoms(bool right)
    {
        FindTheRightSquarel game = UnityEngine.Object.FindObjectOfType<FindTheRightSquarel>();
        // Host names are one-based, so bottomSquarrels[0] is clicked as "bottom1".
        return Enumerable.Range(0, game.bottomSquarrels.Length)
            .Where(i => (game.bottomSquarrels[i].CurrentChildIndex == game.topSquarrel.CurrentChildIndex) == right)
            .Select(i => "bottom" + (i + 1)).ToArray();
    }

    private static float BottomAlpha(string name)
    {
        return Host.Find(name).GetComponent<ObjectSequence>().CurrentChild.GetComponent<SpriteRenderer>().color.a;
    }

    // FruitJoinGame: the fruits on screen by name; a whole and its half, or a whole and another's half.
    private static string[] Fruits(string suffix)
    {
        // Whole fruits end in "_intreg" and halves in "_jumatate"; the part before the first
        // underscore names the fruit, so that prefix decides whether a pair matches.
        return Simulation.SceneRoots().Select(r => r.name).Where(n => n.EndsWith(suffix)).ToArray();
    }

    private static IEnumerable<string> Pair(bool right)
    {
        foreach (string whole in Fruits("_intreg"))
        {
            string fruit = whole.Split('_')[0];
            // If this whole has no fitting half, the next whole is tried; if no whole has one, the
            // empty array makes the round click nothing.
            string half = Fruits("_jumatate").FirstOrDefault(h => (h.Split('_')[0] == fruit) == right);
            if (half != null)
            {
                return new[] { "click " + whole, "click " + half };
            }
        }
        return new string[0];
    }

    [Fact]
    public void ClickTheCorrectAreaEndsAfterBothPictures()
    {
        string output = PlayToEnd("cap2game1", o => new[] { "click " + Asked(o) }, "wait 1.2");
        // Exactly six "Good!" lines show that the win took six right answers over both pictures.
        Assert.Equal(6, output.Split('\n').Count(l => l.StartsWith("Good!")));
        Assert.Contains("movie c2o1g.mp4", output);
    }

    [Fact]
    public void CraftsmenGameWinsWithTheTradesTools()
    {
        Assert.Contains("movie c2o2g.mp4", PlayToEnd("cap2game2", o => new[] { "click " + Tools(true)[0] }, "wait 2.5"));

        // Six questions over five trades: the sixth asks a trade again, and its tradesperson shows.
        Play.Run("cap2game2");
        CraftsmenGame game = UnityEngine.Object.FindObjectOfType<CraftsmenGame>();
        // Six questions over five trades force a repeat; after five right rounds the repeated
        // trade's person is fully opaque.
        game.toAsk = 6;
        for (int i = 0; i < 5; i++)
        {
            Play.Run(null, "click " + Tools(true)[0], "wait 2.5");
        }
        Assert.Equal(1f, game._craftsmen.CurrentChild.GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void CraftsmenGameChosenToolCountsNothingWhileTheTradespersonFades()
    {
        Play.Run("cap2game2");
        string chosen = "click " + Tools(true)[0];
        // The second click lands while the tradesperson is fading, so only one "GOOD!" is printed
        // and the game does not end.
        string output = Play.Run(null, chosen, "wait 1.6", chosen, "wait 2.5");
        Assert.Single(output.Split('\n'), l => l.StartsWith("GOOD!"));
        Assert.DoesNotContain("END GAME GOOD", output);
    }

    [Fact]
    public void FindTheRightSquarelWinsWithTheTwins()
    {
        Assert.Contains("movie c2o3g.mp4", PlayToEnd("cap2game3", o => new[] { "click " + Bottoms(true)[0] }, "wait 1.2"));
    }

    [Fact]
    public void FruitJoinGameWinsByJoiningEveryPair()
    {
        Assert.Contains("movie c3o2g.mp4", PlayToEnd("cap3game2", o => Pair(true), "wait 1.2"));
    }

    [Fact]
    public void ClickTheCorrectAreaWrongAreaCostsOneLifeButNotWhenClickedAgainUntilTheBadMovie()
    {
        // The repeat is ignored only while it is the latest wrong click: after wrong[1] costs a
        // life, the same wrong[0] takes the last one and the bad movie plays.
        string[] wrong = WrongAreas(Play.Run("cap2game1"));
        Play.Run(null, "click " + wrong[0]);
        Assert.Equal(2, Lives());
        Play.Run(null, "click " + wrong[0]);
        Assert.Equal(2, Lives());
        Assert.Contains("movie c2o1b.mp4", Play.Run(null, "click " + wrong[1], "click " + wrong[0], "wait 0.1"));
    }

    [Fact]
    public void CraftsmenGameWrongToolCostsOneLifeButNotWhenClickedAgainUntilTheBadMovie()
    {
        Play.Run("cap2game2");
        string[] wrong = Tools(false);
        // Clicks reopen once the wrong tool has faded out.
        Play.Run(null, "click " + wrong[0], "wait 0.6");
        Assert.Equal(2, Lives());
        Play.Run(null, "click " + wrong[0]);
        Assert.Equal(2, Lives());
        Assert.Contains("movie c2o2b.mp4", Play.Run(null, "click " + wrong[1], "wait 0.6", "click " + wrong[2], "wait 0.1"));
    }

    [Fact]
    public void FindTheRightSquarelWrongSquirrelCostsOneLifeButNotWhenClickedAgainUntilTheBadMovie()
    {
        Play.Run("cap2game3");
        string[] wrong = Bottoms(false);
        Play.Run(null, "click " + wrong[0]);
        Assert.Equal(2, Lives());
        Play.Run(null, "click " + wrong[0]);
        Assert.Equal(2, Lives());
        // With one life left, a right answer and the pause start a new round, so Bottoms(false) is
        // read again to pick that round's wrong squirrel, which takes the last life.
        Play.Run(null, "click " + wrong[1], "click " + Bottoms(true)[0], "wait 1.2");
        Assert.Contains("movie c2o3b.mp4", Play.Run(null, "click " + Bottoms(false)[0], "wait 0.1"));
    }

    [Fact]
    public void FruitJoinGameWrongPairCostsOneLifeButDeselectingNothingUntilTheBadMovie()
    {
        Play.Run("cap3game2");
        // Clicking the same whole twice selects it and then deselects it, which costs no life.
        Play.Run(null, "click " + Fruits("_intreg")[0], "click " + Fruits("_intreg")[0]);
        Assert.Equal(3, Lives());
        string[] pair = Pair(false).ToArray();
        Play.Run(null, pair);
        Assert.Equal(2, Lives());
        // Each repeat of the wrong pair costs a life here, so two more repeats take the last two
        // lives.
        Assert.Contains("movie c3o2b.mp4", Play.Run(null, pair.Concat(pair).Append("wait 0.1").ToArray()));
    }

    [Fact]
    public void SquirrelBrightensOnHoverOnlyWhileHoverIsOn()
    {
        Play.Run("cap2game3", "enter bottom1");
        // Hovering raises the squirrel's alpha to 1 and leaving drops it to 0.7; after a wrong
        // click, hovering leaves that squirrel at 0.5.
        Assert.Equal(1f, BottomAlpha("bottom1"));
        Play.Run(null, "exit bottom1");
        Assert.Equal(0.7f, BottomAlpha("bottom1"));
        string wrong = Bottoms(false)[0];
        Play.Run(null, "click " + wrong, "enter " + wrong);
        Assert.Equal(0.5f, BottomAlpha(wrong));
    }
}
