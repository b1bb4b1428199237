using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Scene "cap4game2": the girl, three rounds (a number, a vegetable picture and a check button
/// each, all buttons named "check") and a row of four vegetables per kind, in the order of the
/// vegetable pictures; each vegetable is named after its kind and has its mark as first child.
/// </summary>
public static class VegetablePickerScene
{
    private static readonly string[] Kinds = { "carrot", "tomato", "pepper" };
    private static readonly string[] Pictures = { "carrots", "tomatoes", "peppers" };
    private static readonly string[] Numbers = { "one", "two", "three", "four" };
    private const int Rounds = 3;

    public static void Build()
    {
        Kit.Close();
        VegetablePicker game = Kit.Obj("game").AddComponent<VegetablePicker>();
        game._clips = new AudioClip[0];
        game._goodFXClip = Kit.Clip("good");
        game._badFXClip = Kit.Clip("bad");
        game.lifeHUD = Kit.Lives();
        game.goodEffect = Kit.Stars();
        game.girlSequence = Kit.Sequence("girl", null, 6, -1, "girlWaiting", "girlHappy", "girlSad");

        game.numbersSequences = new ObjectSequence[Rounds];
        game.vegetablesSequences = new ObjectSequence[Rounds];
        game.checkButtons = new GameObject[Rounds];
        for (int r = 0; r < Rounds; r++)
        {
            game.numbersSequences[r] = Kit.Sequence("number" + (r + 1), null, -6, 3, Numbers);
            game.vegetablesSequences[r] = Kit.Sequence("vegetable" + (r + 1), null, -4, 3, Pictures);
            game.checkButtons[r] = Kit.Sprite("check", null, -2, 3).gameObject;
        }

        game.vegetables = new MultiDimensionalGameObjectArray[Kinds.Length];
        game.checkedVegetables = new MultiDimensionalGameObjectArray[Kinds.Length];
        for (int k = 0; k < Kinds.Length; k++)
        {
            Transform row = Kit.Obj(Kinds[k] + "Row", null, -6, 1 - 2 * k).transform;
            game.vegetables[k] = new MultiDimensionalGameObjectArray(Numbers.Length);
            game.checkedVegetables[k] = new MultiDimensionalGameObjectArray(Numbers.Length);
            for (int j = 0; j < Numbers.Length; j++)
            {
                GameObject vegetable = Kit.Sprite(Kinds[k], row, 2 * j, 0).gameObject;
                GameObject mark = Kit.Sprite("mark", vegetable.transform).gameObject;
                mark.SetActive(false);
                game.vegetables[k][j] = vegetable;
                game.checkedVegetables[k][j] = mark;
            }
        }
    }
}
