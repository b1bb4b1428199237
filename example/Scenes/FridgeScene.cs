using UnityEngine;

/// <summary>
/// Scene "cap2game4": for now only the close button; the game is not built yet.
/// </summary>
public static class FridgeScene
{
    public static void Build()
    {
        Kit.Close();
    }
}
