using EduUtils.Interface.Navigation;
using UnityEngine;

/// <summary>
/// Stand-in for the movie player of the "VideoPlayer" scene: prints the movie that MovieConfig names,
/// and once it is over (one second) loads the scene that MovieConfig says comes next.
/// </summary>
public class MoviePlayer : MonoBehaviour
{
    public float movieLength = 1f;

    void Start()
    {
        Debug.Log("movie " + MovieConfig.current.movie);
        Invoke("MovieOver", movieLength);
    }

    void MovieOver()
    {
        Navigator.getInstance().LoadLevel(MovieConfig.current.nextScene);
    }
}
