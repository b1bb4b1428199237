using EduUtils.Events;
using UnityEngine;

namespace EduUtils.Interface
{
    /// <summary>
    /// The menu's script: the purchase state and the buy box of locked chapters.
    /// </summary>
    public class MainInterface : MonoBehaviour
    {
        /// <summary>
        /// Whether the full game is bought; the store never reports a purchase, so it stays false.
        /// </summary>
        public static bool ownsGame;

        public GameObject buyBox;

        public void showBuyBox(GameObject target, MouseEventType type)
        {
            if (buyBox != null)
            {
                buyBox.SetActive(true);
            }
            Debug.Log("Buy box shown");
        }
    }
}
