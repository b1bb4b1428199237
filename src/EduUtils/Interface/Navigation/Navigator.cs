/*
 * A singleton that loads scenes by name and keeps isLoading true from a LoadLevel call until the
 * engine reports the next loaded scene.
 */
using UnityEngine.SceneManagement;

namespace EduUtils.Interface.Navigation
{
    /// <summary>
    /// Loads scenes and tells whether a load is under way.
    /// </summary>
    public class Navigator
    {
        private static Navigator _instance;

        public bool isLoading { get; private set; }

        private Navigator()
        {
            // Subscribed once, in the private constructor, so any scene load clears isLoading,
            // including loads not started through LoadLevel.
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        public static Navigator getInstance()
        {
            if (_instance == null)
            {
                _instance = new Navigator();
            }
            return _instance;
        }

        public void LoadLevel(string scene)
        {
            isLoading = true;
            SceneManager.LoadScene(scene);
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            isLoading = false;
        }
    }
}
