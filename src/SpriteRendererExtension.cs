/*
 * Sets one colour on every SpriteRenderer on this object and its children, inactive ones included.
 */
using UnityEngine;

public static class SpriteRendererExtension
{
    public static void SetColorWithChildren(this SpriteRenderer sRenderer, Color c)
    {
        SpriteRenderer[] srs = sRenderer.gameObject.GetComponentsInChildren<SpriteRenderer>(true);
        for (int i = 0; i < srs.Length; i++)
        {
            srs[i].color = c;
        }
    }
}
