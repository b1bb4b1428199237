using UnityEngine;

/// <summary>
/// Scene "cap3game4": for now only the close button; the game is not built yet.
/// </summary>
public static class ProtectKidFromRainScene
{
    public static void Build()
    {
        Kit.Close();
    }
}
