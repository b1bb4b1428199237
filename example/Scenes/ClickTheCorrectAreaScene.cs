using UnityEngine;

/// <summary>
/// Scene "cap2game1": for now only the close button; the game is not built yet.
/// </summary>
public static class ClickTheCorrectAreaScene
{
    public static void Build()
    {
        Kit.Close();
    }
}
