using System.Collections.Generic;
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Scene "cap4game1": a definition per sense (its ID, two pictures and a sentence with its clip for
/// each), an answer per sense named after the sense's ID and showing its organ, the relisten
/// button and the grey and default materials.
/// </summary>
public static class SensoryOrgansScene
{
    // ID, organ, then a picture and its sentence, twice; in the order of the answers' children.
    private static readonly string[][] Senses = {
        new[] { "sight", "eyes", "book", "I read a book.", "rainbow", "I look at the rainbow." },
        new[] { "hearing", "ears", "bell", "I hear the bell ring.", "bird", "I listen to a bird sing." },
        new[] { "smell", "nose", "flower", "I smell a flower.", "bread", "I smell fresh bread." },
        new[] { "taste", "tongue", "lemon", "I taste a sour lemon.", "honey", "I taste sweet honey." },
        new[] { "touch", "hands", "cat", "I stroke a soft cat.", "cactus", "I feel a prickly cactus." }
    };

    public static void Build()
    {
        Kit.Close();
        SensoryOrgansRecognitionGame game = Kit.Obj("game").AddComponent<SensoryOrgansRecognitionGame>();
        game._lifeHud = Kit.Lives();
        game._goodFXClip = Kit.Clip("good");
        game._badFXClip = Kit.Clip("bad");
        game._starsFX = Kit.Stars();
        game._grayscaleMaterial = new Material("grey");
        game._defaultMaterial = new Material("default");
        game._relistenButton = Kit.Sprite("relisten", null, 7, 2).gameObject;
        game.toAsk = Senses.Length;

        string[] organs = new string[Senses.Length];
        for (int i = 0; i < Senses.Length; i++)
        {
            organs[i] = Senses[i][1];
        }
        game._answers = new ObjectSequence[Senses.Length];
        game._sensoryDefinitions = new List<SensoryOrgansDefinition>();
        for (int i = 0; i < Senses.Length; i++)
        {
            string[] sense = Senses[i];
            game._answers[i] = Kit.Sequence(sense[0], null, -6 + 3 * i, -3, organs);
            game._answers[i].setCurrentChildIndex(i);

            SensoryOrgansDefinition definition = new SensoryOrgansDefinition();
            definition.typeID = sense[0];
            definition._pictures = new GameObject[] { Picture(sense[2]), Picture(sense[4]) };
            definition._sentences = new string[] { sense[3], sense[5] };
            definition._audioClips = Kit.Clips(sense[2], sense[4]);
            game._sensoryDefinitions.Add(definition);
        }
    }

    private static GameObject Picture(string name)
    {
        return Kit.Prefab(Kit.Sprite(name)).gameObject;
    }
}
