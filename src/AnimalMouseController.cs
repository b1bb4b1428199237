/*
 * Shows a shadow object while the pointer is over this object's collider, but only while the food
 * game accepts clicks.
 */
using UnityEngine;

public class AnimalMouseController : MonoBehaviour
{

    public GameObject shadow;
    public AnimalFood mainScript;

	void Start ()
    {
        shadow.SetActive(false);
    }

    void OnMouseEnter()
    {
        if (mainScript.canClick)
        {
            shadow.SetActive(true);
        }
    }

    void OnMouseExit()
    {
        shadow.SetActive(false);
    }
}
