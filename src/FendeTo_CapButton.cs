/*
 * Wires a selection entry. Sprite-based entries use MouseEventSystem and UI entries use a Button.
 * Entries the player may open, because the game is owned or the entry has one of two specific
 * names, start a movie through OpenCap. Other entries are greyed out or made non-interactable and
 * route clicks to MainInterface's buy box.
 */
using EduUtils.Events;
using EduUtils.Interface;
using UnityEngine;
using UnityEngine.UI;
using EduUtils.Visual;
using EduUtils.Interface.Navigation;
using EduUtils.Interface.Events;

public class FendeTo_CapButton : MonoBehaviour {

    private MouseEventSystem mouseEventSystem;
    public bool isIntroOffline;
    private MainInterface mainInterface;

    void Start()
    {
        // Whether child sprites exist decides which input path is used; a plain UI entry has none.
        SpriteRenderer[] spriteRenderers = GetComponentsInChildren<SpriteRenderer>();

        if (spriteRenderers.Length != 0)
        {
            if (MainInterface.ownsGame || this.gameObject.name == "cap1game1" || this.gameObject.name == "cap1game2")
            {
                this.mouseEventSystem = GameObjectExtension.GetOrAddComponent<MouseEventSystem>(this.gameObject);
                MouseEventProccessor.Instance.captureMouseMouveEvents = true;
                this.mouseEventSystem.MouseEvent += this.HandleMouseEvent;
            }
            else
            {
                foreach (var item in spriteRenderers)
                {
                    item.gameObject.AddComponent<EDUGrayscale>();
                }

                this.mouseEventSystem = GameObjectExtension.GetOrAddComponent<MouseEventSystem>(this.gameObject);
                MouseEventProccessor.Instance.captureMouseMouveEvents = true;
                this.mouseEventSystem.MouseEvent += this.ShowBuyBox;
            }
        }
        else
        {
            if (MainInterface.ownsGame || this.gameObject.name == "cap1game1" || this.gameObject.name == "cap1game2")
            {
                GetComponent<Button>().onClick.AddListener(OpenCap);
            }
            else
            {
                GetComponent<Button>().interactable = false;
                GetComponent<Button>().onClick.AddListener(() => {
                    // Passes a null target because the UI path has no clicked GameObject.
                    this.ShowBuyBox(null, MouseEventType.CLICK);
                });
            }
        }

        // This is looked up after wiring, so ShowBuyBox relies on Start having finished before the
        // first click.
        this.mainInterface = FindObjectOfType<MainInterface>();
    }

    private void ShowBuyBox(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            this.mainInterface.showBuyBox(target, type);
        }
    }

    private void HandleMouseEvent(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
			OpenCap();
        }
    }

	void OpenCap()
	{
        if (this.name != "intro")
        {
            // play the level movie
            string level = this.gameObject.name;
            string firstScene = "Interface";

            // Strips the letters from the object name. For example, cap2game3 gives 23, so the
            // movie is c2i3.mp4; only the first two characters are used.
            string capIndex = this.gameObject.name.Replace("cap", "").Replace("game", "");
            MovieConfig.Create("c" + capIndex[0].ToString() + "i" + capIndex[1].ToString() + ".mp4", level, firstScene, true, true, true, false, false, MovieConfig.MovieType.NORMAL, true);
            Navigator.getInstance().LoadLevel("VideoPlayer");
        }
        else
        {

            // play the intro
            MovieConfig.Create("intro.mp4", "Interface", "Interface", true, true, false, false, false, MovieConfig.MovieType.NORMAL, false);

            // The intro configures its movie and then signals a movie navigation start instead of
            // loading the VideoPlayer scene directly.
            NavigationEventSystem.getInstance().dispatchNavivigationStartEvent(new NavigationEventParams(NavigationEventParams.EventType.START, NavigationEventParams.NavigationTargetType.MOVIE));
        }
    }
}
