using UnityEngine;

/// <summary>
/// Scene "cap2game3": for now only the close button; the game is not built yet.
/// </summary>
public static class FindTheRightSquarelScene
{
    public static void Build()
    {
        Kit.Close();
    }
}
