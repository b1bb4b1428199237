using UnityEngine;

/// <summary>
/// Scene "cap3game1": for now only the close button; the game is not built yet.
/// </summary>
public static class FruitBoxScene
{
    public static void Build()
    {
        Kit.Close();
    }
}
