using UnityEngine;

/// <summary>
/// Scene "cap1game3": for now only the close button; the game is not built yet.
/// </summary>
public static class ChooseCorectPictureScene
{
    public static void Build()
    {
        Kit.Close();
    }
}
