/*
 * Runs a shopping-list game in rounds. Each round shows one group of shelf items and fills every
 * list slot with a random item from that group's index range. The player must click the shelf item
 * that matches the blinking slot. A match flies into that slot's basket, and ItemMoveDone then
 * moves on to the next slot, the next group, or a win. blinkItemOnPaper holds the single running
 * blink coroutine so it can be stopped, and canClick blocks input while an item is moving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EduUtils;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.GameUtil;
using DG.Tweening;
using EduUtils.Sound;

public class Fridge : FendeTo_MainGameScript
{
    public AudioClip[] _clips;
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;

    public LifeHUD lifeHUD;
    public ParticleSystemCleaner goodEffect;																	   
    public MultiDimensionalSpriteArray[] items;
    public ObjectSequence[] itemsOnList;
    public GameObject[] itemsParents;
    public GameObject[] checkButtons;

    /// <summary>
    /// Start index of each group within the list sequences' children; group 2 runs to the last
    /// child.
    /// </summary>
    public int[] indexesForItemsInGroups;
    
    public Transform[] basketTransforms;
    public Transform aboveBasketPosition;

    public float itemMoveSpeed = 1.0f;
    public float blinkingTime = 0.4f;

    private Randomizer[] rndItems;
    private int currentProductsIndex;
    private int currentListItemIndex;
    private bool canClick;
    private List<ObjectSequence> badItems;
    private IEnumerator blinkItemOnPaper;

    // Sound
    private SoundManager _sManager;
    private List<SoundClip> _soundClips;
    private SoundClip _goodFXSoundclip;
    private SoundClip _badFXSoundclip;

    void Start ()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        _soundClips = _sManager.addSounds(_clips, "VOICE");
        _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");

        rndItems = new Randomizer[itemsParents.Length];
        // Start needs at least three groups. With indexes {0, 5, 10} and 15 children, the bounds
        // passed are (0, 4), (5, 9) and (10, 14).
        rndItems[0] = new Randomizer(indexesForItemsInGroups[0], indexesForItemsInGroups[1] - 1);
        rndItems[1] = new Randomizer(indexesForItemsInGroups[1], indexesForItemsInGroups[2]-1);
        rndItems[2] = new Randomizer(indexesForItemsInGroups[2], itemsOnList[0].children.Length-1);

        for (int i = 0; i < items.Length; i++)
        {
            for (int j = 0; j < items[i].Length; j++)
            {
                items[i][j].gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += ItemsClicked;
            }
        }

        currentProductsIndex = 0;

        DoAsk();
    }

    private void DoAsk()
    {
        // Wrong picks are remembered only within a round.
        badItems = new List<ObjectSequence>();

        foreach (GameObject item in itemsParents)
        {
            if (item.activeSelf)
            {
                item.SetActive(false);
            }
        }

        itemsParents[currentProductsIndex].SetActive(true);

        for (int i = 0; i < itemsOnList.Length; i++)
        {
            checkButtons[i].SetActive(false);
            itemsOnList[i].setCurrentChildIndex(rndItems[currentProductsIndex].getRandom());
            if (i > 0)
            {
                // Slots not yet active are shown as half-transparent black until ItemMoveDone
                // reaches them.
                FadeItem(itemsOnList[i], 0.5f, Color.black);
            }
        }

        // currentListItemIndex is already 0 at every call, either from its default or from
        // ItemMoveDone, so the first slot blinks.
        blinkItemOnPaper = BlinkItemOnPaper(currentListItemIndex);
        StartCoroutine(blinkItemOnPaper);

        currentListItemIndex = 0;

        canClick = true;
    }

    IEnumerator BlinkItemOnPaper(int itemsOnListIndex)
    {
        while (true)
        {
            // Toggles the active state every blinkingTime seconds; the loop ends only through
            // StopCoroutine on the stored enumerator.
            itemsOnList[itemsOnListIndex].gameObject.SetActive(!itemsOnList[itemsOnListIndex].gameObject.activeSelf);
            yield return new WaitForSeconds(blinkingTime);
        }
    }

    void FadeItem(ObjectSequence objectToFade, float fadeAmount, Color col)
    {
        SpriteRenderer rend = objectToFade.CurrentChild.GetComponent<SpriteRenderer>();
        col.a = fadeAmount;
        rend.color = col;
    }

    private void ItemsClicked(ObjectSequence target, MouseEventType type)
    {
        // A shelf item already picked wrongly costs nothing more this round while it is still wrong.
        if (type == MouseEventType.CLICK && canClick)
        {
            // A pick matches when the shelf item and the current list slot show the same child
            // index.
            if (target.CurrentChildIndex == itemsOnList[currentListItemIndex].CurrentChildIndex)
            {
                canClick = false;
                Debug.Log("Good click!");

                checkButtons[currentListItemIndex].SetActive(true);
                _goodFXSoundclip.Play();

                Instantiate(goodEffect, target.transform.position, Quaternion.identity);

                StopCoroutine(blinkItemOnPaper);
                // The slot may have been hidden when the blink was stopped.
                if (!itemsOnList[currentListItemIndex].gameObject.activeSelf)
                {
                    itemsOnList[currentListItemIndex].gameObject.SetActive(true);
                }

                // Unparented so that it tweens in world space and stays visible when its group's
                // parent is deactivated in the next round.
                target.transform.parent = null;
                target.CurrentChild.GetComponent<SpriteRenderer>().sortingLayerName = "foreground4";
                target.transform.DOScale(0.6f, itemMoveSpeed).SetEase(Ease.Linear);
                // Moves in two stages: it shrinks to 0.6 while moving above the baskets, then
                // shrinks to 0.3 while dropping into the basket of the current slot.
                target.transform.DOMove(aboveBasketPosition.position, itemMoveSpeed).SetEase(Ease.Linear).OnComplete(() => { target.transform.DOScale(0.3f, itemMoveSpeed).SetEase(Ease.Linear);
                    target.transform.DOMove(basketTransforms[currentListItemIndex].position, itemMoveSpeed).SetEase(Ease.Linear).OnComplete(ItemMoveDone);
                });
                    
            }
            else if (!badItems.Contains(target))
            {
                if (lifeHUD.decreaseLifes() <= 0)
                {
                    canClick = false;
                    Debug.Log("END GAME BAD!");
                    die(GOOD_BAD.BAD);
                }
                _badFXSoundclip.Play();
                Debug.Log("Bad click!");
                badItems.Add(target);
            }
        }
    }

    private void ItemMoveDone()
    {
        // With three slots and three groups, the ninth correct pick wins.
        currentListItemIndex++;
        if (currentListItemIndex >= itemsOnList.Length)
        {
            currentListItemIndex = 0;
            currentProductsIndex++;
            if (currentProductsIndex >= itemsParents.Length)
            {
                Debug.Log("END GAME GOOD!");
                die(GOOD_BAD.GOOD);
            }
            else
            {
                DoAsk();
            }
        }
        else
        {
            // Restores the next slot to opaque white before it starts blinking.
            FadeItem(itemsOnList[currentListItemIndex], 1, Color.white);

            blinkItemOnPaper = BlinkItemOnPaper(currentListItemIndex);
            StartCoroutine(blinkItemOnPaper);

            canClick = true;
        }
    }
}
