using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Scene "cap3game4": three clouds over three spawn points (cloud i rains on the kid spawned at
/// point i), the kid prefab, the lightning prefab and the two hidden rain objects. The spawned
/// kids are the scene's objects named "kid", in spawn point order.
/// </summary>
public static class ProtectKidFromRainScene
{
    public static void Build()
    {
        Kit.Close();
        ProtectKidFromRain game = Kit.Obj("game").AddComponent<ProtectKidFromRain>();
        game._lifeHud = Kit.Lives();
        game._goodFXClip = Kit.Clip("good");
        game._badFXClip = Kit.Clip("bad");
        game._thunderClip = Kit.Clip("thunder", 1f);
        game._rainClip = Kit.Clip("rain", 2f);
        game._starsFX = Kit.Stars();
        game._toAsk = 3;

        game._spawnPoints = Kit.Points("spawn", null, -4, -2, 0, -2, 4, -2);
        game._clouds = new ObjectSequence[game._spawnPoints.Length];
        for (int i = 0; i < game._clouds.Length; i++)
        {
            game._clouds[i] = Kit.Sequence("cloud", null, -4 + 4 * i, 3, "cloudCalm", "cloudRaining");
        }
        game._rainTransformImpact = Rain("rainOnUmbrella");
        game._rainTransformNoImpact = Rain("rainOnKid");
        game._lightningPrefab = Kit.Prefab(Kit.Sprite("lightning").transform);

        // The opened and closed umbrellas list the same umbrellas in the same order.
        Kid kid = Kit.Obj("kid").AddComponent<Kid>();
        kid._kidSequence = Kit.Sequence("body", kid.transform, 0, 0, "boy", "girl", "boyWithCap");
        kid._openedUmbrellaSequence = Kit.Sequence("openedUmbrella", kid.transform, 0, 1.5f, "redOpened", "blueOpened", "yellowOpened");
        kid._closedUmbrellaSequence = Kit.Sequence("closedUmbrella", kid.transform, 0.8f, 0, "redClosed", "blueClosed", "yellowClosed");
        game._kidPrefab = Kit.Prefab(kid);
    }

    private static Transform Rain(string name)
    {
        SpriteRenderer rain = Kit.Sprite(name, null, 0, 0);
        rain.gameObject.SetActive(false);
        return rain.transform;
    }
}
