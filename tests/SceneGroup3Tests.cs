/*
 * Drives five games through scripted runs and checks both the game objects and the text each run
 * returns. Play.Run is first called with a scene name, then with null plus command strings such as
 * clicks and waits, and the tests search the returned text for click verdicts and the movie
 * played. Lives are read from the HUD and the current round from the game component, so every
 * helper reflects whatever the last run left behind. The commands within a test therefore depend
 * on their order.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

/// <summary>
/// Fridge, FruitBox, ProtectKidFromRain, SensoryOrgansRecognitionGame and
/// VegetablePicker, played through the example host.
/// </summary>
public class SceneGroup3Tests
{
    /// <summary>
    /// Each life is one child of the LifeHUD transform, shown or hidden, so counting the active
    /// children gives the lives left; a fresh game starts with three.
    /// </summary>
    private static int Lives()
    {
        return Object.FindObjectOfType<LifeHUD>().transform.Cast<Transform>().Count(life => life.gameObject.activeSelf);
    }

    // In a loaded game: a wrong answer takes a life, its ignored repeat costs nothing, and the
    // last life plays the bad movie.
    private static void LosesLives(string[] wrong, string[] repeat, string[] last, string movie)
    {
        Play.Run(null, wrong);
        Assert.Equal(2, Lives());
        Play.Run(null, repeat);
        Assert.Equal(2, Lives());
        // The `last` commands must cost the two remaining lives in one run, so callers pass two
        // different wrong answers or two failing toggle-and-check rounds.
        Assert.Contains("movie " + movie, Play.Run(null, last));
    }

    // Fridge: the click on the shelf item that list entry `entry` asks for.
    private static string FridgePick(int entry)
    {
        Fridge game = Object.FindObjectOfType<Fridge>();
        // Builds "click <group>/<item>" from the active shelf group and the item that the list
        // entry's sequence currently shows, so the answer follows whatever the round drew.
        return "click " + game.itemsParents.First(g => g.activeSelf).name + "/" + game.itemsOnList[entry].CurrentChild.name;
    }

    [Fact]
    public void FridgeIsWonByPickingEveryList()
    {
        string output = Play.Run("cap2game4");
        for (int i = 0; i < 9; i++)
        {
            // i % 3 cycles entries 0, 1 and 2, so nine picks cover three lists of three; the
            // 2.1-second wait after each pick lets the game move on before the next click.
            output += Play.Run(null, FridgePick(i % 3), "wait 2.1");
        }
        Assert.Contains("movie c2o4g.mp4", output);
    }

    [Fact]
    public void FridgeLosesLivesToTheBadMovie()
    {
        Play.Run("cap2game4");
        // Every dairy item except the one list entry 0 wants counts as wrong; the test needs at
        // least three of them.
        string[] wrong = Object.FindObjectOfType<Fridge>().items[0].Select(i => "click dairy/" + i.name).Where(c => c != FridgePick(0)).ToArray();
        LosesLives(new[] { wrong[0] }, new[] { wrong[0] }, new[] { wrong[1], wrong[2] }, "c2o4b.mp4");
    }

    [Fact]
    public void FridgeListIsPickedInOrderAndAnEarlyPickCountsOnItsTurn()
    {
        Play.Run("cap2game4");
        // Entry 1 before entry 0 is rejected and costs the single life checked at the end.
        Assert.Contains("Bad click!", Play.Run(null, FridgePick(1)));
        Assert.Contains("Good click!", Play.Run(null, FridgePick(0)));
        Assert.NotNull(Host.Find("check1"));
        // After the wait, the same pick that failed earlier is now accepted because it is entry
        // 1's turn.
        Assert.Contains("Good click!", Play.Run(null, "wait 2.1", FridgePick(1)));
        Assert.Equal(2, Lives());
    }

    // FruitBox: the index of the group shown this round.
    private static int FruitGroup()
    {
        return System.Array.FindIndex(Object.FindObjectOfType<FruitBox>().fruitsParents, g => g.activeSelf);
    }

    private static string[] MarkSquares(int count)
    {
        // For example, MarkSquares(2) gives "click square 1", "click square 2", "click check".
        return Enumerable.Range(1, count).Select(i => "click square " + i).Append("click check").ToArray();
    }

    [Fact]
    public void FruitBoxIsWonByCountingEveryGroupsDrawnFruits()
    {
        string output = Play.Run("cap3game1");
        for (int round = 0; round < 3; round++)
        {
            int group = FruitGroup();
            ObjectSequence[] fruits = Object.FindObjectOfType<FruitBox>().fruitsParents[group].GetComponentsInChildren<ObjectSequence>();
            // Group g shows g + 1 distinct fruit kinds, so the right answer is g + 1 marks.
            Assert.Equal(group + 1, fruits.Select(f => f.CurrentChildIndex).Distinct().Count());
            output += Play.Run(null, MarkSquares(group + 1).Append("wait 1.1").ToArray());
        }
        Assert.Contains("movie c3o1g.mp4", output);
    }

    [Fact]
    public void FruitBoxLosesLivesToTheBadMovie()
    {
        Play.Run("cap3game1");
        string[] toggleAndCheck = { "click square", "click square", "click check" };
        // Clicking a square twice leaves it unmarked, so each check has no marks and fails; two
        // such rounds take the last two lives.
        LosesLives(new[] { "click check" }, new[] { "click check" }, toggleAndCheck.Concat(toggleAndCheck).ToArray(), "c3o1b.mp4");
    }

    [Fact]
    public void FruitBoxWantsAMarkPerFruitOfTheGroup()
    {
        Play.Run("cap3game1");
        int marks = FruitGroup() + 1;
        Assert.Contains("Bad click!", Play.Run(null, MarkSquares(marks + 1)));
        // Clicking the surplus square again removes its mark, which leaves exactly the wanted
        // count.
        Assert.Contains("Good click!", Play.Run(null, "click square " + (marks + 1), "click check"));
    }

    // ProtectKidFromRain: the index of the cloud raining now, -1 for none.
    private static int RainingCloud()
    {
        // A cloud is raining when its sequence shows child 1.
        return System.Array.FindIndex(Object.FindObjectOfType<ProtectKidFromRain>()._clouds, c => c.CurrentChildIndex == 1);
    }

    private static string WaitUntilRaining(bool raining)
    {
        string output = "";
        // Polls in 0.05-second steps, at most 200 times (10 seconds), and may stop without
        // reaching the wanted state; the text from every step is kept.
        for (int i = 0; i < 200 && (RainingCloud() >= 0) != raining; i++)
        {
            output += Play.Run(null, "wait 0.05");
        }
        return output;
    }

    [Fact]
    public void ProtectKidFromRainIsWonByOpeningEveryStruckKidsUmbrella()
    {
        string output = Play.Run("cap3game4");
        for (int round = 0; round < 3; round++)
        {
            output += WaitUntilRaining(false) + WaitUntilRaining(true);
            // Kids are numbered from 1, so the kid under cloud index c is kid c + 1.
            output += Play.Run(null, "click kid " + (RainingCloud() + 1), "wait 1.1");
        }
        Assert.DoesNotContain("BAD!", output);
        Assert.Contains("movie c3o4g.mp4", output);
    }

    [Fact]
    public void ProtectKidFromRainTakesNoTapBeforeEachCloudShakes()
    {
        string[] tapAll = { "click kid 1", "click kid 2", "click kid 3" };
        string output = Play.Run("cap3game4", tapAll);
        // The kids are tapped before the first rain and again after it ends, which should produce
        // no GOOD line and leave no cloud raining.
        output += WaitUntilRaining(true) + WaitUntilRaining(false) + Play.Run(null, tapAll);
        Assert.DoesNotContain("GOOD!", output);
        Assert.Equal(-1, RainingCloud());
    }

    [Fact]
    public void ProtectKidFromRainLosesLivesToTheBadMovie()
    {
        Play.Run("cap3game4");
        // Stars that end before the strike, so the picked kid can be tapped again in time.
        Object.FindObjectOfType<ProtectKidFromRain>()._starsFX.GetComponent<ParticleSystem>().duration = 0.5f;
        WaitUntilRaining(true);
        // The second click on the kid just picked is ignored: its umbrella stays open.
        string kid = "click kid " + (RainingCloud() + 1);
        string output = Play.Run(null, kid, kid) + WaitUntilRaining(false);
        Assert.Contains("GOOD!", output);
        Assert.Equal(3, Lives());
        // Once its stars are gone, a tap closes the picked kid's umbrella: no second star, and the
        // strike costs a life.
        WaitUntilRaining(true);
        kid = "click kid " + (RainingCloud() + 1);
        output = Play.Run(null, kid, "wait 0.6", kid) + WaitUntilRaining(false);
        Assert.Single(output.Split('\n'), l => l.StartsWith("GOOD!"));
        Assert.Contains("BAD!", output);
        Assert.Equal(2, Lives());
        WaitUntilRaining(true);
        // (c + 1) % 3 + 1 always names another kid: cloud 0 gives kid 2, cloud 1 gives kid 3, and
        // cloud 2 gives kid 1.
        output = Play.Run(null, "click kid " + ((RainingCloud() + 1) % 3 + 1)) + WaitUntilRaining(false);
        Assert.Contains("BAD!", output);
        Assert.Equal(1, Lives());
        // The nine-second wait lets the final strike play out until the bad movie starts.
        Assert.Contains("movie c3o4b.mp4", Play.Run(null, "wait 9"));
    }

    // SensoryOrgans: the sense of the last question printed.
    private static string Asked(string output)
    {
        string line = output.Split('\n').Last(l => l.StartsWith("Asking: "));
        // Takes the text after the last "-> " in the last "Asking: " line, so "Asking: ... ->
        // smell" yields "smell".
        return line.Substring(line.LastIndexOf("-> ") + 3).Trim();
    }

    [Fact]
    public void SensoryOrgansIsWonByAnsweringEverySentence()
    {
        string output = Play.Run("cap4game1");
        for (int i = 0; i < 5; i++)
        {
            output += Play.Run(null, "click " + Asked(output), "wait 1.1");
        }
        Assert.Contains("movie c4o1g.mp4", output);
    }

    [Fact]
    public void SensoryOrgansLosesLivesToTheBadMovie()
    {
        string asked = Asked(Play.Run("cap4game1"));
        // The four senses other than the one asked; the first is used twice and the next two end
        // the game.
        string[] wrong = new[] { "sight", "hearing", "smell", "taste", "touch" }.Where(s => s != asked).Select(s => "click " + s).ToArray();
        LosesLives(new[] { wrong[0] }, new[] { wrong[0] }, new[] { wrong[1], wrong[2] }, "c4o1b.mp4");
    }

    // VegetablePicker: marks as many vegetables of the round's kind as its number asks (and
    // `extra` more of another kind), then checks.
    private static string[] PickVegetables(int round, int extra = 0)
    {
        VegetablePicker game = Object.FindObjectOfType<VegetablePicker>();
        int kind = game.vegetablesSequences[round].CurrentChildIndex;
        int count = game.numbersSequences[round].CurrentChildIndex + 1;
        // The count is the number sequence's index plus one, and clicks are named from the kind's
        // first vegetable plus an index; extra marks use the next kind, (kind + 1) % 3, so kind 2
        // borrows from kind 0.
        return Enumerable.Range(1, count).Select(i => "click " + game.vegetables[kind][0].name + " " + i)
            .Concat(Enumerable.Range(1, extra).Select(i => "click " + game.vegetables[(kind + 1) % 3][0].name + " " + i))
            .Append("click check").ToArray();
    }

    [Fact]
    public void VegetablePickerIsWonByPickingEveryRound()
    {
        string output = Play.Run("cap4game2");
        for (int round = 0; round < 3; round++)
        {
            output += Play.Run(null, PickVegetables(round).Append("wait 1.1").ToArray());
        }
        Assert.Contains("movie c4o2g.mp4", output);
    }

    [Fact]
    public void VegetablePickerLosesLivesToTheBadMovie()
    {
        Play.Run("cap4game2");
        string[] toggleAndCheck = { "click carrot", "click carrot", "click check" };
        LosesLives(new[] { "click check" }, new[] { "click check" }, toggleAndCheck.Concat(toggleAndCheck).ToArray(), "c4o2b.mp4");
    }

    [Fact]
    public void VegetablePickerCountsAMarkOfAnotherKindAsWrong()
    {
        Play.Run("cap4game2");
        string[] pick = PickVegetables(0, 1);
        Assert.Contains("Bad click!", Play.Run(null, pick));
        Assert.Equal(2, Lives());
        // With extra = 1, pick[pick.Length - 2] is the single other-kind click, so repeating it
        // unmarks that vegetable and the following check sees only the right kind.
        Assert.Contains("Good click!", Play.Run(null, pick[pick.Length - 2], "click check"));
    }
}
