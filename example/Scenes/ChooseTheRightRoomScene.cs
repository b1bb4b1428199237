using UnityEngine;

/// <summary>
/// Scene "cap1game4": for now only the close button; the game is not built yet.
/// </summary>
public static class ChooseTheRightRoomScene
{
    public static void Build()
    {
        Kit.Close();
    }
}
