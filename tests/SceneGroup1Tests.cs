using System;
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

/// <summary>
/// AnimalFood (cap1game1), AnimalsSortGame (cap1game2), ChooseCorectPictureForLogicString
/// (cap1game3) and ChooseTheRightRoom (cap1game4), played through the host: a win each, then
/// lives, AnimalFood's hover shadow and the room nudge.
/// </summary>
public class SceneGroup1Tests
{
    // Plays the right answer, then the pause, until the end movie shows.
    private static string PlayToEnd(string scene, string start, Func<string> right, string pause)
    {
        string output = Play.Run(scene, start);
        for (int i = 0; i < 20 && !output.Contains("movie "); i++)
        {
            output += Play.Run(null, right(), pause);
        }
        return output;
    }

    // A wrong answer takes a life and its repeat is ignored; then the round's other wrong answers
    // (or, with none left, the right one and the pause) follow until the end movie shows.
    private static string LoseAllLives(string scene, string start, Func<string> right, Func<int, string> wrong, string pause)
    {
        Play.Run(scene, start);
        string first = wrong(1);
        Play.Run(null, first);
        Assert.Equal(2, Lives());
        Assert.Equal("", Play.Run(null, first));
        Assert.Equal(2, Lives());
        string output = "";
        int n = 2;
        for (int i = 0; i < 20 && !output.Contains("movie "); i++)
        {
            string command = wrong(n++);
            if (command == null)
            {
                output += Play.Run(null, right(), pause);
                n = 1;
            }
            else
            {
                output += Play.Run(null, command);
            }
        }
        return output;
    }

    private static int Lives()
    {
        return Enumerable.Range(1, 3).Count(i => Host.Find("lives/life" + i) != null);
    }

    private static string Nth(string[] commands, int n)
    {
        return n <= commands.Length ? commands[n - 1] : null;
    }

    // The host command that clicks this very object.
    private static string Click(GameObject target)
    {
        for (int k = 1; Host.Find(target.name, k) != null; k++)
        {
            if (Host.Find(target.name, k) == target)
            {
                return "click " + target.name + " " + k;
            }
        }
        return null;
    }

    // AnimalFood: the buttons whose name is (or is not) part of the food's name.
    private static string[] Buttons(bool right)
    {
        AnimalFood game = UnityEngine.Object.FindObjectOfType<AnimalFood>();
        string food = game.foodSequence.CurrentChild.name.ToLower();
        return game.foodTypeButtons.Where(b => food.Contains(b.name.ToLower()) == right).Select(b => "click " + b.name).ToArray();
    }

    // AnimalsSortGame: the bubble shows its farm animals (child 0) or its forest ones.
    private static string Area(bool right)
    {
        bool farm = Host.Find("bubble/farmAnimals") != null;
        return "click " + (farm == right ? "farm" : "forest");
    }

    // ChooseCorectPicture: rows end at x 4, so the hidden picture equals the row's one at x 0;
    // the answers are the pictures below the row.
    private static string[] Answers(bool right)
    {
        ObjectSequence[] pictures = Simulation.SceneRoots().Where(r => r.name == "picture" && r.activeSelf)
            .Select(r => r.GetComponent<ObjectSequence>()).ToArray();
        int hidden = pictures.First(p => p.transform.position.y > 0 && Math.Abs(p.transform.position.x) < 0.01f).CurrentChildIndex;
        return pictures.Where(p => p.transform.position.y < 0 && (p.CurrentChildIndex == hidden) == right)
            .Select(p => Click(p.CurrentChild)).ToArray();
    }

    // ChooseTheRightRoom: the rooms whose index is (or is not) the picture's category.
    private static string[] Rooms(bool right)
    {
        int category = Host.Find("image").GetComponent<ObjectSequence>().CurrentChildIndex;
        return Simulation.SceneRoots().Where(r => r.name == "room")
            .Where(r => (r.GetComponent<ObjectSequence>().CurrentChildIndex == category) == right)
            .Select(r => Click(r)).ToArray();
    }

    [Fact]
    public void AnimalFoodRightButtonsWin()
    {
        Assert.Contains("movie c1o1g.mp4", PlayToEnd("cap1game1", "wait 1", () => Buttons(true)[0], "wait 3"));
    }

    [Fact]
    public void AnimalsSortGameRightAreasWin()
    {
        Assert.Contains("movie c1o2g.mp4", PlayToEnd("cap1game2", "wait 0.1", () => Area(true), "wait 1.5"));
    }

    [Fact]
    public void ChooseCorectPictureRightAnswersWin()
    {
        Assert.Contains("movie c1o3g.mp4", PlayToEnd("cap1game3", "wait 3.5", () => Answers(true)[0], "wait 8"));
    }

    [Fact]
    public void ChooseTheRightRoomRightRoomsWin()
    {
        Assert.Contains("movie c1o4g.mp4", PlayToEnd("cap1game4", "wait 2.5", () => Rooms(true)[0], "wait 5.5"));
    }

    [Fact]
    public void AnimalFoodWrongButtonsCostLivesUntilTheBadMovie()
    {
        Assert.Contains("movie c1o1b.mp4", LoseAllLives("cap1game1", "wait 1", () => Buttons(true)[0], n => Nth(Buttons(false), n), "wait 3"));
    }

    [Fact]
    public void AnimalsSortGameWrongAreasCostLivesUntilTheBadMovie()
    {
        Assert.Contains("movie c1o2b.mp4", LoseAllLives("cap1game2", "wait 0.1", () => Area(true), n => n == 1 ? Area(false) : null, "wait 1.5"));
    }

    [Fact]
    public void ChooseCorectPictureWrongAnswersCostLivesUntilTheBadMovie()
    {
        Assert.Contains("movie c1o3b.mp4", LoseAllLives("cap1game3", "wait 3.5", () => Answers(true)[0], n => Nth(Answers(false), n), "wait 8"));
    }

    [Fact]
    public void ChooseTheRightRoomWrongRoomsCostLivesUntilTheBadMovie()
    {
        Assert.Contains("movie c1o4b.mp4", LoseAllLives("cap1game4", "wait 2.5", () => Rooms(true)[0], n => Nth(Rooms(false), n), "wait 5.5"));
    }

    [Fact]
    public void AnimalFoodShadowShowsOnlyWhileClicksAreOpen()
    {
        Play.Run("cap1game1", "enter meat");
        Assert.Null(Host.Find("meat/shadow"));
        Play.Run(null, "exit meat", "wait 1", "enter meat");
        Assert.NotNull(Host.Find("meat/shadow"));
        Play.Run(null, "exit meat");
        Assert.Null(Host.Find("meat/shadow"));
    }

    [Fact]
    public void RoomMovesHalfAUnitToTheCentreOnHoverWhileClicksAreOpen()
    {
        Play.Run("cap1game4");
        Transform room = Host.Find("room").transform;
        float x = room.position.x;
        Play.Run(null, "enter room", "wait 0.5");
        Assert.Equal(x, room.position.x, 3);
        Play.Run(null, "exit room", "wait 2", "enter room", "wait 0.5");
        Assert.Equal(Math.Abs(x) - 0.5, Math.Abs(room.position.x), 3);
        Play.Run(null, "exit room", "wait 0.5");
        Assert.Equal(x, room.position.x, 3);
    }
}
