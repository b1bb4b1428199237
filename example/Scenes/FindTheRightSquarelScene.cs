using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Scene "cap2game3": a squirrel on top, three below ("bottom1".."bottom3"); the player clicks the
/// bottom one that shows the same squirrel. Five squirrels, more than the bottom slots.
/// </summary>
public static class FindTheRightSquarelScene
{
    private static readonly string[] Squirrels = { "squirrel1", "squirrel2", "squirrel3", "squirrel4", "squirrel5" };

    public static void Build()
    {
        // The bottom squirrels come first: SquarrelMouseOver's Start turns hover off, so it must run
        // before the game's Start turns it on for the first round.
        ObjectSequence[] bottom = new ObjectSequence[3];
        for (int i = 0; i < bottom.Length; i++)
        {
            bottom[i] = Kit.Sequence("bottom" + (i + 1), null, 4 * i - 4, -2, Squirrels);
            bottom[i].gameObject.AddComponent<SquarrelMouseOver>();
        }
        FindTheRightSquarel game = Kit.Obj("game").AddComponent<FindTheRightSquarel>();
        game.topSquarrel = Kit.Sequence("top", null, 0, 2, Squirrels);
        game.bottomSquarrels = bottom;
        game.lifeHUD = Kit.Lives();
        game.goodEffect = Kit.Stars();
        game._goodFXClip = Kit.Clip("good");
        game._badFXClip = Kit.Clip("bad");
        game.toAsk = 3;
        Kit.Close();
    }
}
