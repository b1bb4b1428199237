using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Scene "cap2game4": three product groups of four products on the fridge's shelves, a shopping
/// list of three entries (with a check mark each) and three baskets. Each shelf item and each
/// entry is an ObjectSequence of all the product pictures; a shelf item is named after its product
/// and clicked by its group's path ("dairy/milk").
/// </summary>
public static class FridgeScene
{
    private static readonly string[] Groups = { "dairy", "fruit", "vegetables" };
    private static readonly string[] Products = {
        "milk", "cheese", "yogurt", "butter",
        "apple", "banana", "pear", "plum",
        "carrot", "tomato", "potato", "onion"
    };
    private const int PerGroup = 4;
    private const int ListLength = 3;

    public static void Build()
    {
        Kit.Close();
        Fridge game = Kit.Obj("game").AddComponent<Fridge>();
        game._clips = new AudioClip[0];
        game._goodFXClip = Kit.Clip("good");
        game._badFXClip = Kit.Clip("bad");
        game.lifeHUD = Kit.Lives();
        game.goodEffect = Kit.Stars();

        // A shelf per group; group g's products start at index PerGroup * g of the pictures.
        game.itemsParents = new GameObject[Groups.Length];
        game.items = new MultiDimensionalSpriteArray[Groups.Length];
        game.indexesForItemsInGroups = new int[Groups.Length];
        for (int g = 0; g < Groups.Length; g++)
        {
            Transform group = Kit.Obj(Groups[g], null, -6, 0).transform;
            game.itemsParents[g] = group.gameObject;
            game.indexesForItemsInGroups[g] = PerGroup * g;
            game.items[g] = new MultiDimensionalSpriteArray(PerGroup);
            for (int j = 0; j < PerGroup; j++)
            {
                ObjectSequence item = Kit.Sequence(Products[PerGroup * g + j], group, 2 * j, 0, Products);
                item.setCurrentChildIndex(PerGroup * g + j);
                game.items[g][j] = item.gameObject.AddComponent<SpriteRenderer>();
            }
        }

        // The shopping list: an entry and its check mark per line.
        Transform list = Kit.Sprite("list", null, 5, 3).transform;
        game.itemsOnList = new ObjectSequence[ListLength];
        game.checkButtons = new GameObject[ListLength];
        for (int i = 0; i < ListLength; i++)
        {
            game.itemsOnList[i] = Kit.Sequence("entry" + (i + 1), list, 0, -i, Products);
            game.checkButtons[i] = Kit.Sprite("check" + (i + 1), list, 1, -i).gameObject;
        }

        // A basket per list entry, and the point the picked items pass above them.
        game.basketTransforms = new Transform[ListLength];
        for (int i = 0; i < ListLength; i++)
        {
            game.basketTransforms[i] = Kit.Sprite("basket" + (i + 1), null, -2 + 2 * i, -4).transform;
        }
        game.aboveBasketPosition = Kit.Obj("aboveBaskets", null, 0, -1).transform;
    }
}
