using UnityEngine;

/// <summary>
/// Scene "cap1game2": for now only the close button; the game is not built yet.
/// </summary>
public static class AnimalsSortGameScene
{
    public static void Build()
    {
        Kit.Close();
    }
}
