/*
 * Base class for the mini-games. die ends a game only once, queuing an outro movie chosen from the
 * scene name and the result, and then loads VideoPlayer.
 */
using EduUtils;
using EduUtils.Interface;
using EduUtils.Interface.Navigation;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FendeTo_MainGameScript : MonoBehaviour
{
    protected bool gameIsDead = false;

    public virtual void die(int state)
    {
        if (this.gameIsDead)
        {
            Debug.LogWarning("Cannot call die more than 1 time!!!");
            return;
        }
        this.gameIsDead = true;

        // A scene named cap2game3 with a GOOD result yields c2o3g.mp4; with a BAD result it yields
        // c2o3b.mp4.
        string capIndex = SceneManager.GetActiveScene().name.Replace("cap", "").Replace("game", "");
        MovieConfig.Create("c" + capIndex[0].ToString() + "o" + capIndex[1].ToString() + (state == GOOD_BAD.GOOD ? "g" : "b") + ".mp4", "Interface", SceneManager.GetActiveScene().name, true, true, true, true, false, MovieConfig.MovieType.NORMAL, true);
        Navigator.getInstance().LoadLevel("VideoPlayer");
    }
}
