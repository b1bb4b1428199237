using UnityEngine;

/// <summary>
/// Scene "cap3game2": for now only the close button; the game is not built yet.
/// </summary>
public static class FruitJoinGameScene
{
    public static void Build()
    {
        Kit.Close();
    }
}
