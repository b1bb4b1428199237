/*
 * While canMouseOver is set, the sprite turns alphaWhenMouseOver when the mouse enters this
 * object's collider and alphaWhenNotMouseOver when it leaves.
 */
using UnityEngine;

public class SquarrelMouseOver : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public bool canMouseOver;
    
    public float alphaWhenNotMouseOver = 0.7f;
    public float alphaWhenMouseOver = 1.0f;

    void Start()
    {
        // Hover starts off until ColorizeSquarrel sets the flag.
        this.canMouseOver = false;
    }

    void OnMouseEnter()
    {
        if (this.canMouseOver)
        {
            this.ChangeAlpha(this.alphaWhenMouseOver);
        }
    }

    void OnMouseExit()
    {
        if (this.canMouseOver)
        {
            this.ChangeAlpha(this.alphaWhenNotMouseOver);
        }
    }

    private void ChangeAlpha(float alphaAmount)
    {
        if (spriteRenderer != null)
        {
            // Only alpha changes, so a colour set by ColorizeSquarrel is kept.
            Color tmpColor = spriteRenderer.color;
            tmpColor.a = alphaAmount;
            spriteRenderer.color = tmpColor;
        }
    }
}
