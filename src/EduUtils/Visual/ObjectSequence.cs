using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Shows one of its direct children at a time.
    /// </summary>
    public class ObjectSequence : MonoBehaviour
    {
        [SerializeField]
        private int _currentChildIndex;

        /// <summary>
        /// The direct children, read from the hierarchy on every call.
        /// </summary>
        public GameObject[] children
        {
            get
            {
                GameObject[] result = new GameObject[transform.childCount];
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = transform.GetChild(i).gameObject;
                }
                return result;
            }
        }

        public int CurrentChildIndex
        {
            get { return _currentChildIndex; }
        }

        public GameObject CurrentChild
        {
            get { return transform.GetChild(_currentChildIndex).gameObject; }
        }

        private void Awake()
        {
            setCurrentChildIndex(_currentChildIndex);
        }

        /// <summary>
        /// Activates the child at index and deactivates the others.
        /// </summary>
        public void setCurrentChildIndex(int index)
        {
            _currentChildIndex = index;
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(i == index);
            }
        }

        public T GetSavedComponentAt<T>(int index)
        {
            return children[index].GetComponent<T>();
        }
    }
}
