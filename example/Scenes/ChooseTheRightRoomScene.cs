using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Scene "cap1game4", ChooseTheRightRoom: the room prefab (a sequence of four rooms), the image
/// prefab (four categories of pictures, in the rooms' order), four room positions, two on each
/// side of the centre, and a grey material. Three pictures to place.
/// </summary>
public static class ChooseTheRightRoomScene
{
    public static void Build()
    {
        ChooseTheRightRoom game = Kit.Obj("game").AddComponent<ChooseTheRightRoom>();
        Kit.Close();
        game._lifeHud = Kit.Lives();
        game._starsFX = Kit.Stars();
        game._goodFXClip = Kit.Clip("good");
        game._badFXClip = Kit.Clip("bad");
        game._grayScaleMaterial = new Material("grey");
        game._toAsk = 3;

        game._roomPrefab = Kit.Prefab(Kit.Sequence("room", null, 0, 0, "kitchen", "bathroom", "bedroom", "garage"));

        GameObject image = Kit.Obj("image", null, 0, 2);
        Kit.Sequence("kitchenThings", image.transform, 0, 0, "pan", "cup");
        Kit.Sequence("bathroomThings", image.transform, 0, 0, "soap", "towel");
        Kit.Sequence("bedroomThings", image.transform, 0, 0, "pillow", "blanket");
        Kit.Sequence("garageThings", image.transform, 0, 0, "car", "wrench");
        ObjectSequence images = image.AddComponent<ObjectSequence>();
        images.setCurrentChildIndex(0);
        game._imagePrefab = Kit.Prefab(images);

        game._roomPositions = Kit.Points("roomSpot", Kit.Obj("rooms").transform, -4.5f, -2, -1.5f, -2, 1.5f, -2, 4.5f, -2);
    }
}
