using UnityEngine;

/// <summary>
/// Scene "cap1game1": for now only the close button; the game is not built yet.
/// </summary>
public static class AnimalFoodScene
{
    public static void Build()
    {
        Kit.Close();
    }
}
