using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Scene "cap1game1", AnimalFood: three food-type buttons (meat, seeds, hay), each with a hover
/// shadow, and a food sequence of two foods per type whose names hold the button names. The food
/// starts above the screen and drops in for each question.
/// </summary>
public static class AnimalFoodScene
{
    private static readonly string[] Types = { "meat", "seeds", "hay" };

    public static void Build()
    {
        AnimalFood game = Kit.Obj("game").AddComponent<AnimalFood>();
        Kit.Close();
        game.lifeHUD = Kit.Lives();
        game.goodEffect = Kit.Stars();
        game._goodFXClip = Kit.Clip("good");
        game._badFXClip = Kit.Clip("bad");
        game.foodSequence = Kit.Sequence("food", null, 0, game.foodMoveUpY,
            "meatBone", "meatSteak", "seedsCorn", "seedsSunflower", "hayBale", "hayClover");

        game.foodTypeButtons = new GameObject[Types.Length];
        game.foodTypeRenderer = new SpriteRenderer[Types.Length];
        for (int i = 0; i < Types.Length; i++)
        {
            SpriteRenderer button = Kit.Sprite(Types[i], null, -4 + 4 * i, -3);
            AnimalMouseController hover = button.gameObject.AddComponent<AnimalMouseController>();
            hover.shadow = Kit.Sprite("shadow", button.transform).gameObject;
            hover.mainScript = game;
            game.foodTypeButtons[i] = button.gameObject;
            game.foodTypeRenderer[i] = button;
        }
    }
}
