/*
 * These tests check the library's building blocks: the Randomizer and its block rule, the
 * FadeScreen event order, the mouse events and their capture flag, the PipeElementGrid lookups,
 * the LifeHUD and the ObjectSequence. The tests that need a live scene first load "Interface"
 * through Play.Run. They then build their objects with Kit and let time pass with "wait" commands.
 * The capture flag lives on the MouseEventProccessor singleton and is shared by every test, so the
 * mouse test saves it and puts it back in a finally block.
 */
using System.Collections.Generic;
using System.Linq;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Visual.FadeScreen;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules of the maker's library that the games rest on.
/// </summary>
public class EduUtilsTests
{
    [Fact]
    public void RandomizerBlocksEachDrawAndRefillsOnceAllAreBlocked()
    {
        // Three draws from a three-element array must cover 0, 1 and 2 once each; sorting them
        // first makes the check ignore the draw order.
        Randomizer randomizer = new Randomizer(new int[3]);
        List<int> drawn = new List<int> { randomizer.getRandom(), randomizer.getRandom(), randomizer.getRandom() };

        Assert.Equal(new[] { 0, 1, 2 }, drawn.OrderBy(i => i));
        // The latest block equals the third draw, so each draw blocks the value it returned.
        Assert.Equal(drawn[2], randomizer.randomRule.getLastBlock());
        Assert.False(randomizer.randomRule.hasNumbersLeft());
        // Here all three values are blocked, and a fourth draw still succeeds and leaves numbers
        // free again, so it refills the rule.
        randomizer.getRandom();
        Assert.True(randomizer.randomRule.hasNumbersLeft());
    }

    [Fact]
    public void RandomizerSkipsBlockedValuesOfItsRange()
    {
        // Both ends of the range count: 5 and 7 are both blocked and later drawn, so with those
        // two blocked only 6 can come out.
        Randomizer randomizer = new Randomizer(5, 7);
        randomizer.randomRule.addBlock(5);
        randomizer.randomRule.addBlock(7);
        Assert.Equal(7, randomizer.randomRule.getLastBlock());
        Assert.Equal(6, randomizer.getRandom());

        // Once 7 is unblocked it is the only free value, and drawing it blocks the whole range
        // again.
        randomizer.randomRule.removeBlock(7);
        Assert.Equal(7, randomizer.getRandom());
        Assert.False(randomizer.randomRule.hasNumbersLeft());
        randomizer.randomRule.Reset();
        Assert.True(randomizer.randomRule.hasNumbersLeft());
    }

    [Fact]
    public void RandomizerRepeatsTheLastDrawOnlyWhenAllowed()
    {
        // Both randomizers draw with getRandom(false), so only the constructor's second argument
        // decides whether a draw may equal the one before.
        Randomizer noRepeat = new Randomizer(new int[2]);
        Randomizer repeats = new Randomizer(new int[2], false);
        int[] a = Enumerable.Range(0, 40).Select(i => noRepeat.getRandom(false)).ToArray();
        int[] b = Enumerable.Range(0, 40).Select(i => repeats.getRandom(false)).ToArray();

        // Forty draws over two values give 39 neighbouring pairs; when repeats are allowed, the
        // second check relies on at least one equal pair turning up among them.
        Assert.DoesNotContain(Enumerable.Range(1, 39), i => a[i] == a[i - 1]);
        Assert.Contains(Enumerable.Range(1, 39), i => b[i] == b[i - 1]);
    }

    [Fact]
    public void FadeInOutRaisesVisibleThenCrossedThenInvisible()
    {
        Play.Run("Interface");
        FadeScreen screen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "foreground99");
        List<FadeState> states = new List<FadeState>();
        screen.FadeEvent += (target, state) => states.Add(state);

        // Only VISIBLE has been raised one second in; after 2.5 seconds in all, CROSSED and
        // INVISIBLE have followed in that order, and the sprite ends fully transparent.
        screen.FadeInOut(0.7f, 0.5f);
        Play.Run(null, "wait 1");
        Assert.Equal(new[] { FadeState.VISIBLE }, states);
        Play.Run(null, "wait 1.5");

        Assert.Equal(new[] { FadeState.VISIBLE, FadeState.CROSSED, FadeState.INVISIBLE }, states);
        Assert.Equal(0f, screen.GetComponent<SpriteRenderer>().color.a, 3);
    }

    [Fact]
    public void MouseEventsEnterAndExitOnlyWhileMouseMovesAreCaptured()
    {
        Play.Run("Interface");
        List<MouseEventType> events = new List<MouseEventType>();
        Kit.Obj("target").AddComponent<MouseEventSystem>().MouseEvent += (target, type) => events.Add(type);
        // The flag is saved here and restored in finally, so a failed assert cannot leave capture
        // switched off for later tests.
        bool capture = MouseEventProccessor.Instance.captureMouseMouveEvents;
        try
        {
            MouseEventProccessor.Instance.captureMouseMouveEvents = false;
            // With capture off, enter and exit add nothing, and a click yields MouseDown,
            // MouseUpAsButton and CLICK in that order.
            Play.Run(null, "enter target", "click target", "exit target");
            Assert.Equal(new[] { MouseEventType.MouseDown, MouseEventType.MouseUpAsButton, MouseEventType.CLICK }, events);

            events.Clear();
            MouseEventProccessor.Instance.captureMouseMouveEvents = true;
            Play.Run(null, "enter target", "exit target");
            Assert.Equal(new[] { MouseEventType.ENTER, MouseEventType.EXIT }, events);
        }
        finally
        {
            MouseEventProccessor.Instance.captureMouseMouveEvents = capture;
        }
    }

    [Fact]
    public void GridFindsCellPositionsAndTheirNeighbours()
    {
        Play.Run("Interface");
        PipeElementGrid grid = Kit.Obj("grid").AddComponent<PipeElementGrid>();
        // The grid's children are rows and the rows' children are cells, nine in all; each cell
        // carries a Pipe sprite child and a PipeElement.
        for (int row = 0; row < 3; row++)
        {
            GameObject rowObject = Kit.Obj("row" + row, grid.transform);
            for (int column = 0; column < 3; column++)
            {
                GameObject cell = Kit.Obj("cell" + row + column, rowObject.transform);
                Kit.Sprite("pipe", cell.transform).gameObject.AddComponent<Pipe>();
                cell.AddComponent<PipeElement>();
            }
        }

        // The indexer takes the row first, so grid[1][2] reports x 1 (row) and y 2 (column).
        GridPoint middle = grid.getPositionOfDirectChild(grid[1][2]);
        // The corner has two straight neighbours, reported as (1,0) then (0,1); the centre has 4
        // with false and 8 with true, so true adds the diagonals.
        GridPoint[] corner = grid.getNeighbors(new GridPoint(0, 0), false);

        Assert.Equal(9, grid.Count());
        Assert.Equal("cell12", grid[1][2].name);
        Assert.Equal(1, middle.x);
        Assert.Equal(2, middle.y);
        Assert.Equal(new[] { "1,0", "0,1" }, corner.Select(p => p.x + "," + p.y));
        Assert.Equal(4, grid.getNeighbors(new GridPoint(1, 1), false).Length);
        Assert.Equal(8, grid.getNeighbors(new GridPoint(1, 1), true).Length);
    }

    [Fact]
    public void LifeHUDTurnsOffOneLifeAtATime()
    {
        Play.Run("Interface");
        LifeHUD lives = Kit.Lives(2);

        // decreaseLifes returns the lives left and switches off the highest child first; at zero
        // it keeps returning 0.
        Assert.Equal(1, lives.decreaseLifes());
        Assert.False(lives.transform.GetChild(1).gameObject.activeSelf);
        Assert.True(lives.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(0, lives.decreaseLifes());
        Assert.Equal(0, lives.decreaseLifes());
    }

    [Fact]
    public void ObjectSequenceShowsOnlyItsCurrentChild()
    {
        Play.Run("Interface");
        ObjectSequence sequence = Kit.Sequence("sequence", null, 0, 0, "a", "b", "c");

        // Selecting index 2 shows "c" and leaves the other two children inactive.
        sequence.setCurrentChildIndex(2);

        Assert.Equal(3, sequence.children.Length);
        Assert.Equal("c", sequence.CurrentChild.name);
        Assert.Equal(new[] { false, false, true }, sequence.children.Select(c => c.activeSelf));
    }
}
