using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Scene "cap2game2": a tradesperson comes in and four tools fly to their slots; the player clicks
/// the tool of that trade. The "tools" prefab has one child per trade (in the tradespeople's order),
/// each an ObjectSequence of tool pictures with a coloured sprite; tool names are unique.
/// </summary>
public static class CraftsmenGameScene
{
    private static readonly string[] Trades = { "painter", "cook", "builder", "tailor", "gardener" };
    private static readonly string[] ToolNames = {
        "brush", "roller", "pan", "ladle", "hammer", "trowel", "scissors", "needle", "rake", "wateringCan"
    };

    public static void Build()
    {
        CraftsmenGame game = Kit.Obj("game").AddComponent<CraftsmenGame>();
        ObjectSequence tools = Kit.Obj("tools").AddComponent<ObjectSequence>();
        for (int i = 0; i < Trades.Length; i++)
        {
            ObjectSequence pictures = Kit.Sequence(Trades[i] + "Tools", tools.transform, 0, 0, ToolNames[2 * i], ToolNames[2 * i + 1]);
            foreach (GameObject picture in pictures.children)
            {
                picture.AddComponent<CraftsmenObject>()._coloredSprite = new Sprite(picture.name + "Coloured");
            }
        }
        tools.setCurrentChildIndex(0);
        game._craftsmenItem = Kit.Prefab(tools);
        game._craftsmen = Kit.Sequence("craftsmen", null, -5, 0, Trades);
        game._spawnPositions = Kit.Points("spawn", null, 1, 2, 5, 2, 1, -2, 5, -2);
        game._tempCenterPosition = Kit.Obj("centre", null, 3, 0).transform;
        game._lifeHud = Kit.Lives();
        game._starsFX = Kit.Stars();
        game._goodFXClip = Kit.Clip("good");
        game._badFXClip = Kit.Clip("bad");
        game.toAsk = 2;
        Kit.Close();
    }
}
