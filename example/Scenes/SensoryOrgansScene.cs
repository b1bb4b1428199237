using UnityEngine;

/// <summary>
/// Scene "cap4game1": for now only the close button; the game is not built yet.
/// </summary>
public static class SensoryOrgansScene
{
    public static void Build()
    {
        Kit.Close();
    }
}
