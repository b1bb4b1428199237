using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Scene "cap2game1": two pictures (farm, park) with three areas each; a voice names an area and the
/// player clicks it. Each area is named after its answer and voice clip, and holds a "mark" (its
/// first child, hidden once found) and a hidden "bubu". Both pictures' questions win (_toAsk 2).
/// </summary>
public static class ClickTheCorrectAreaScene
{
    public static void Build()
    {
        ClickTheCorrectArea game = Kit.Obj("game").AddComponent<ClickTheCorrectArea>();
        game._pictureSequence = Kit.Sequence("pictures", null, 0, 0, "farm", "park");
        // The definitions share the order of the picture sequence's children.
        game.areaDefinitions.Add(Area(game._pictureSequence, 0, "barn", "tractor", "cow"));
        game.areaDefinitions.Add(Area(game._pictureSequence, 1, "bench", "tree", "swing"));
        game._clips = Kit.Clips("barn", "tractor", "cow", "bench", "tree", "swing");
        game._goodFXClip = Kit.Clip("good");
        game._badFXClip = Kit.Clip("bad");
        game._lifeHUD = Kit.Lives();
        game._goodEffect = Kit.Stars();
        game._relistenButton = Kit.Sprite("relisten", null, 7, -4).gameObject;
        game._toAsk = 2;
        Kit.Close();
    }

    private static AreaDefinition Area(ObjectSequence pictures, int index, params string[] answers)
    {
        Transform picture = pictures.transform.GetChild(index);
        AreaDefinition area = new AreaDefinition();
        area.pictureID = picture.name;
        area._answers = answers;
        area._clickableTargets = new GameObject[answers.Length];
        for (int i = 0; i < answers.Length; i++)
        {
            GameObject target = Kit.Obj(answers[i], picture, 3 * i - 3, 0);
            Kit.Sprite("mark", target.transform);
            Kit.Sprite("bubu", target.transform).gameObject.SetActive(false);
            area._clickableTargets[i] = target;
        }
        return area;
    }
}
