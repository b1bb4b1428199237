using UnityEngine;

/// <summary>
/// Scene "cap3game3": for now only the close button; the game is not built yet.
/// </summary>
public static class PipeGameScene
{
    public static void Build()
    {
        Kit.Close();
    }
}
