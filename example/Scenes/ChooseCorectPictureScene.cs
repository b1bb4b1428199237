using UnityEngine;

/// <summary>
/// Scene "cap1game3", ChooseCorectPictureForLogicString: the picture prefab (a sequence of four
/// pictures), rows of four and five positions that both end at (4, 2) where the missing marker
/// sits, three answer positions below and a grey material. Three rows to complete.
/// </summary>
public static class ChooseCorectPictureScene
{
    public static void Build()
    {
        ChooseCorectPictureForLogicString game = Kit.Obj("game").AddComponent<ChooseCorectPictureForLogicString>();
        Kit.Close();
        game._lifeHud = Kit.Lives();
        game._starsFX = Kit.Stars();
        game._goodFXClip = Kit.Clip("good");
        game._badFXClip = Kit.Clip("bad");
        game._grayScaleMaterial = new Material("grey");
        game._toAsk = 3;

        game._picturePrefab = Kit.Prefab(Kit.Sequence("picture", null, 0, 0, "sun", "moon", "star", "cloud"));
        Transform spots = Kit.Obj("spots").transform;
        game._p1 = Kit.Points("four", spots, -2, 2, 0, 2, 2, 2, 4, 2);
        game._p2 = Kit.Points("five", spots, -4, 2, -2, 2, 0, 2, 2, 2, 4, 2);
        game._answerPositions = Kit.Points("answer", spots, -3, -2, 0, -2, 3, -2);
        game._missing = Kit.Sprite("missing", null, 4, 2).gameObject;
    }
}
