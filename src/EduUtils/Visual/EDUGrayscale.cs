using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Greys the sprite on its object, keeping its alpha.
    /// </summary>
    public class EDUGrayscale : MonoBehaviour
    {
        private void Awake()
        {
            SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
            if (spriteRenderer != null)
            {
                spriteRenderer.color = new Color(0.5f, 0.5f, 0.5f, spriteRenderer.color.a);
            }
        }
    }
}
