using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Each direct child is one life; a life is lost by deactivating it.
    /// </summary>
    public class LifeHUD : MonoBehaviour
    {
        /// <summary>
        /// Turns off the last active life and returns how many stay active.
        /// </summary>
        public int decreaseLifes()
        {
            int lives = 0;
            GameObject last = null;
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject life = transform.GetChild(i).gameObject;
                if (life.activeSelf)
                {
                    lives++;
                    last = life;
                }
            }

            if (last != null)
            {
                last.SetActive(false);
                lives--;
            }
            return lives;
        }
    }
}
