using UnityEngine;

/// <summary>
/// Scene "cap3game2": three whole fruits on top and three halves below; the player joins each whole
/// with its half. Prefabs are named "fruit_intreg" and "fruit_jumatate" (the part before the first
/// underscore names the fruit; the half's name ends in "jumatate"). Two rounds win.
/// </summary>
public static class FruitJoinGameScene
{
    private static readonly string[] Fruits = { "mar", "para", "portocala", "lamaie" };

    public static void Build()
    {
        FruitJoinGame game = Kit.Obj("game").AddComponent<FruitJoinGame>();
        game._fruitDefintion = new FruitDefinition[Fruits.Length];
        for (int i = 0; i < Fruits.Length; i++)
        {
            FruitDefinition fruit = new FruitDefinition();
            fruit.fruitName = Fruits[i];
            fruit._wholeFruit = Kit.Prefab(Kit.Sprite(Fruits[i] + "_intreg")).gameObject;
            fruit._halfFruit = Kit.Prefab(Kit.Sprite(Fruits[i] + "_jumatate")).gameObject;
            game._fruitDefintion[i] = fruit;
        }
        game._wholeFruitPositions = Kit.Points("whole", null, -4, 2, 0, 2, 4, 2);
        game._halfFruitPositions = Kit.Points("half", null, -4, -2, 0, -2, 4, -2);
        game._lifeHud = Kit.Lives();
        game._starsFX = Kit.Stars();
        game._goodFXClip = Kit.Clip("good");
        game._badFXClip = Kit.Clip("bad");
        game._toAsk = 2;
        Kit.Close();
    }
}
