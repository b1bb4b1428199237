using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Scene "cap1game2", AnimalsSortGame: a farm and a forest area, each with its spots for sorted
/// animals, and the bubble prefab: child 0 "farmAnimals" and child 1 "forestAnimals", sequences
/// of animals that each carry SortAnimal. Four animals to sort.
/// </summary>
public static class AnimalsSortGameScene
{
    public static void Build()
    {
        AnimalsSortGame game = Kit.Obj("game").AddComponent<AnimalsSortGame>();
        Kit.Close();
        game._lifeHud = Kit.Lives();
        game._starsFX = Kit.Stars();
        game._goodFXClip = Kit.Clip("good");
        game._badFXClip = Kit.Clip("bad");
        game.toAsk = 4;

        game._farm = Kit.Sprite("farm", null, -5, -2).gameObject;
        game._farmPositions = Kit.Points("farmSpot", game._farm.transform, -1, 0, 1, 0, 0, 1);
        game._forest = Kit.Sprite("forest", null, 5, -2).gameObject;
        game._forestPositions = Kit.Points("forestSpot", game._forest.transform, -1, 0, 1, 0, 0, 1);

        SpriteRenderer bubble = Kit.Sprite("bubble", null, 0, 2);
        Animals("farmAnimals", bubble.transform, "cow", "pig", "sheep");
        Animals("forestAnimals", bubble.transform, "fox", "bear", "deer");
        ObjectSequence sequence = bubble.gameObject.AddComponent<ObjectSequence>();
        sequence.setCurrentChildIndex(0);
        game._bubbleAnimalsPrefab = Kit.Prefab(sequence);
    }

    private static void Animals(string name, Transform bubble, params string[] animals)
    {
        ObjectSequence sequence = Kit.Sequence(name, bubble, 0, 0, animals);
        foreach (GameObject animal in sequence.children)
        {
            animal.AddComponent<SortAnimal>()._scale = 0.6f;
        }
    }
}
