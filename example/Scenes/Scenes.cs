/*
 * Registers, under each scene name, the builder that makes that scene's objects: the menu, the
 * fourteen games and the video player. The menu builder lays out one button for each entry in
 * Games, so Games and the game registrations must use the same names.
 */
using EduUtils.Interface;
using UnityEngine;

/// <summary>
/// Registers a builder for every scene, under the names that the scripts load.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The game scenes in menu order; each menu button's sprite is named after one of these
    /// entries.
    /// </summary>
    public static readonly string[] Games = {
        "cap1game1", "cap1game2", "cap1game3", "cap1game4",
        "cap2game1", "cap2game2", "cap2game3", "cap2game4",
        "cap3game1", "cap3game2", "cap3game3", "cap3game4",
        "cap4game1", "cap4game2"
    };

    public static void Register()
    {
        Simulation.RegisterScene("Interface", BuildInterface);
        Simulation.RegisterScene("cap1game1", AnimalFoodScene.Build);
        Simulation.RegisterScene("cap1game2", AnimalsSortGameScene.Build);
        Simulation.RegisterScene("cap1game3", ChooseCorectPictureScene.Build);
        Simulation.RegisterScene("cap1game4", ChooseTheRightRoomScene.Build);
        Simulation.RegisterScene("cap2game1", ClickTheCorrectAreaScene.Build);
        Simulation.RegisterScene("cap2game2", CraftsmenGameScene.Build);
        Simulation.RegisterScene("cap2game3", FindTheRightSquarelScene.Build);
        Simulation.RegisterScene("cap2game4", FridgeScene.Build);
        Simulation.RegisterScene("cap3game1", FruitBoxScene.Build);
        Simulation.RegisterScene("cap3game2", FruitJoinGameScene.Build);
        Simulation.RegisterScene("cap3game3", PipeGameScene.Build);
        Simulation.RegisterScene("cap3game4", ProtectKidFromRainScene.Build);
        Simulation.RegisterScene("cap4game1", SensoryOrgansScene.Build);
        Simulation.RegisterScene("cap4game2", VegetablePickerScene.Build);
        // The video player scene is built inline and holds only its MoviePlayer object.
        Simulation.RegisterScene("VideoPlayer", () => Kit.Obj("VideoPlayer").AddComponent<MoviePlayer>());
    }

    /// <summary>
    /// The menu: a chapter button per game, named as its scene, the intro button and the buy box.
    /// </summary>
    private static void BuildInterface()
    {
        MainInterface menu = Kit.Obj("Interface").AddComponent<MainInterface>();
        menu.buyBox = Kit.Sprite("buyBox", menu.transform, 0, 0).gameObject;
        // It stays hidden until MainInterface.showBuyBox turns it on.
        menu.buyBox.SetActive(false);
        for (int i = 0; i < Games.Length; i++)
        {
            // Four buttons per row, 4 units apart from x = -6, with rows 2 units apart from y = 3.
            // For example, i = 5 gives column 1 and row 1, so (-2, 1); the 14 games fill rows at y
            // 3, 1 and -1, and half a row at -3.
            Kit.Sprite(Games[i], menu.transform, -6 + 4 * (i % 4), 3 - 2 * (i / 4)).gameObject.AddComponent<FendeTo_CapButton>();
        }
        // The intro button sits at (0, -4), just below the last row of the grid.
        Kit.Sprite("intro", menu.transform, 0, -4).gameObject.AddComponent<FendeTo_CapButton>();
    }
}
