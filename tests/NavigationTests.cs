/*
 * These tests check the menu and the paths between scenes by driving the host through Play.Run and
 * reading its printed "movie" and "scene" lines. Whether a chapter is locked depends on the static
 * MainInterface.ownsGame, so the test that sets it resets it in finally. The Navigator singleton's
 * isLoading flag decides whether the close button acts.
 */
using EduUtils.Interface;
using EduUtils.Interface.Navigation;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The menu, its purchase lock, the movie stand-in, the close button and the end-of-game path.
/// </summary>
public class NavigationTests
{
    [Fact]
    public void FreeChapterPlaysItsMovieThenTheGame()
    {
        // A free chapter first prints its movie; after 1.5 seconds the chapter's own scene is
        // active.
        string output = Play.Run("Interface", "click cap1game1", "wait 1.5");

        Assert.Contains("movie c1i1.mp4", output);
        Assert.Equal("cap1game1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AWordForTheObjectsNumberIsReportedAndTheHostGoesOn()
    {
        // A word where the object's number belongs is reported and that command is dropped, while
        // the commands after it still run.
        string output = Play.Run("Interface", "click cap1game1 first", "click cap1game1", "wait 1.5");

        Assert.Contains("click takes a number after the name: first", output);
        Assert.Contains("movie c1i1.mp4", output);
    }

    [Fact]
    public void LockedChapterIsGreyAndOpensTheBuyBox()
    {
        Play.Run("Interface");
        GameObject buyBox = Object.FindObjectOfType<MainInterface>().buyBox;
        Assert.False(buyBox.activeSelf);

        string output = Play.Run(null, "click cap2game1", "wait 1.5");

        // The locked chapter's sprite is tinted away from white while the free one stays white;
        // clicking it shows the buy box, plays no movie and stays in Interface.
        Assert.NotEqual(Color.white, Host.Find("cap2game1").GetComponent<SpriteRenderer>().color);
        Assert.Equal(Color.white, Host.Find("cap1game1").GetComponent<SpriteRenderer>().color);
        Assert.True(buyBox.activeSelf);
        Assert.DoesNotContain("movie", output);
        Assert.Equal("Interface", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void OwnedGameOpensEveryChapterAndTheIntro()
    {
        // The flag is static and outlives this test, so finally sets it back to false.
        MainInterface.ownsGame = true;
        try
        {
            string chapter = Play.Run("Interface", "click cap4game2", "wait 1.5");
            string intro = Play.Run("Interface", "click intro", "wait 1.5");

            Assert.Contains("movie c4i2.mp4", chapter);
            Assert.Contains("scene cap4game2", chapter);
            // The intro goes through the VideoPlayer scene and has returned to Interface by the
            // end of the wait.
            Assert.Contains("scene VideoPlayer", intro);
            Assert.Contains("movie intro.mp4", intro);
            Assert.Equal("Interface", SceneManager.GetActiveScene().name);
        }
        finally
        {
            MainInterface.ownsGame = false;
        }
    }

    [Fact]
    public void UIButtonChapterOpensWhenFreeAndIsNotInteractableWhenLocked()
    {
        Play.Run("Interface");
        GameObject ui = new GameObject("ui");
        Button free = Kit.Obj("cap1game2", ui.transform).AddComponent<Button>();
        free.gameObject.AddComponent<FendeTo_CapButton>();
        Button locked = Kit.Obj("cap3game1", ui.transform).AddComponent<Button>();
        locked.gameObject.AddComponent<FendeTo_CapButton>();

        // The "ui/" prefix picks each button by its parent; the cap3 button becomes
        // non-interactable and plays nothing, while the cap1 button stays usable.
        string output = Play.Run(null, "click ui/cap3game1", "wait 0.1");
        Assert.False(locked.interactable);
        Assert.True(free.interactable);
        Assert.DoesNotContain("movie", output);

        Assert.Contains("movie c1i2.mp4", Play.Run(null, "click ui/cap1game2", "wait 0.1"));
    }

    [Fact]
    public void CloseReturnsToTheMenuUnlessALoadIsUnderWay()
    {
        Assert.Contains("scene Interface", Play.Run("cap1game1", "click close"));
        Assert.False(Navigator.getInstance().isLoading);

        Play.Run("cap1game1");
        // Starting a load raises isLoading; the close clicked meanwhile is ignored and the pending
        // load still completes.
        Navigator.getInstance().LoadLevel("cap1game2");
        Assert.True(Navigator.getInstance().isLoading);
        string output = Play.Run(null, "click close", "wait 0.1");

        Assert.DoesNotContain("scene Interface", output);
        Assert.Equal("cap1game2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WinningPlaysTheGoodMovieThenReturnsToTheMenu()
    {
        Play.Run("cap2game3");
        // die(1) plays the chapter's "g" movie and then returns to the menu.
        new GameObject("end").AddComponent<FendeTo_MainGameScript>().die(1);

        string output = Play.Run(null, "wait 1.5");

        Assert.Contains("movie c2o3g.mp4", output);
        Assert.Contains("scene Interface", output);
    }

    [Fact]
    public void LosingPlaysTheBadMovieAndLaterEndingsAreIgnored()
    {
        Play.Run("cap4game1");
        FendeTo_MainGameScript game = new GameObject("end").AddComponent<FendeTo_MainGameScript>();
        game.die(0);
        // After die(0) the later die(1) changes nothing: only the "b" movie plays.
        game.die(1);

        string output = Play.Run(null, "wait 0.1");

        Assert.Contains("movie c4o1b.mp4", output);
        Assert.DoesNotContain("c4o1g", output);
    }
}
