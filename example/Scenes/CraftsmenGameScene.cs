using UnityEngine;

/// <summary>
/// Scene "cap2game2": for now only the close button; the game is not built yet.
/// </summary>
public static class CraftsmenGameScene
{
    public static void Build()
    {
        Kit.Close();
    }
}
