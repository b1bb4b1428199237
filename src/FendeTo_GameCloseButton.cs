/*
 * Returns to the Interface scene on click. Clicks while Navigator is already loading are ignored,
 * so repeated clicks do not start a second load.
 */
using EduUtils.Events;
using EduUtils.Interface.Navigation;
using UnityEngine;

public class FendeTo_GameCloseButton : MonoBehaviour {

	void Start () {
        this.gameObject.AddComponent<MouseEventSystem>().MouseEvent += this.OnClose;
    }
	
    private void OnClose(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.CLICK && !Navigator.getInstance().isLoading)
        {
            Navigator.getInstance().LoadLevel("Interface");
        }
    }
}
