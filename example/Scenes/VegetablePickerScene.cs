using UnityEngine;

/// <summary>
/// Scene "cap4game2": for now only the close button; the game is not built yet.
/// </summary>
public static class VegetablePickerScene
{
    public static void Build()
    {
        Kit.Close();
    }
}
