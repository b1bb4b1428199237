using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Scene "cap3game1": three hidden fruit groups ("group1" to "group3", of one, two and three fruit
/// ObjectSequences), two table fruits, five squares (child 0 empty, child k the mark of group
/// k - 1) and the check button.
/// </summary>
public static class FruitBoxScene
{
    // Every fruit sequence has these children, in this order.
    private static readonly string[] Fruits = { "apple", "pear", "plum", "cherry", "lemon" };
    private const int Squares = 5;

    public static void Build()
    {
        Kit.Close();
        FruitBox game = Kit.Obj("game").AddComponent<FruitBox>();
        game._clips = new AudioClip[0];
        game._goodFXClip = Kit.Clip("good");
        game._badFXClip = Kit.Clip("bad");
        game.lifeHUD = Kit.Lives();
        game.goodEffect = Kit.Stars();

        // Group k holds k + 1 fruits; the game shows one group a round.
        game.fruitsParents = new GameObject[3];
        for (int k = 0; k < game.fruitsParents.Length; k++)
        {
            GameObject group = Kit.Obj("group" + (k + 1), null, -3, 1);
            for (int i = 0; i <= k; i++)
            {
                Kit.Sequence("fruit", group.transform, 2 * i, 0, Fruits);
            }
            group.SetActive(false);
            game.fruitsParents[k] = group;
        }
        game.fruitsOnTable = new ObjectSequence[] {
            Kit.Sequence("tableFruit1", null, 4, -1, Fruits),
            Kit.Sequence("tableFruit2", null, 6, -1, Fruits)
        };

        game.squares = new ObjectSequence[Squares];
        for (int i = 0; i < Squares; i++)
        {
            SpriteRenderer square = Kit.Sprite("square", null, -6 + 2 * i, -3);
            Kit.Obj("empty", square.transform);
            for (int k = 1; k <= game.fruitsParents.Length; k++)
            {
                Kit.Sprite("mark" + k, square.transform);
            }
            game.squares[i] = square.gameObject.AddComponent<ObjectSequence>();
            game.squares[i].setCurrentChildIndex(0);
        }
        game.checkButton = Kit.Sprite("check", null, 6, -3).gameObject;
    }
}
