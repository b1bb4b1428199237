/*
 * Gives a tool sprite the coloured look that CraftsmenGame shows on a correct pick.
 */
using EduUtils.Events;
using UnityEngine;

public class CraftsmenObject : MonoBehaviour
{
    public Sprite _coloredSprite;

    public void SetColored() {
        GetComponent<SpriteRenderer>().sprite = _coloredSprite;
    }
}
