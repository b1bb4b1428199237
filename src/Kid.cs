/*
 * Holds one kid's look and two umbrella sequences; the umbrella counts as open exactly when the
 * opened sequence's object is active.
 */
using EduUtils.Visual;
using UnityEngine;

public class Kid : MonoBehaviour
{
    public ObjectSequence _kidSequence;
    public ObjectSequence _openedUmbrellaSequence;
    public ObjectSequence _closedUmbrellaSequence;

    public int _kidID;

    public bool _isUmbrellaOpened
    {
        get
        {
            return _openedUmbrellaSequence.gameObject.activeSelf;
        }
    }

    /// <summary>
    /// Each call leaves exactly one of the two umbrella objects active.
    /// </summary>
    public void OpenUmbrella()
    {
        _closedUmbrellaSequence.gameObject.SetActive(false);
        _openedUmbrellaSequence.gameObject.SetActive(true);
    }

    public void CloseUmbrella()
    {
        _closedUmbrellaSequence.gameObject.SetActive(true);
        _openedUmbrellaSequence.gameObject.SetActive(false);
    }
}
