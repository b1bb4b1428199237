/*
 * Runs a counting game. Each round shows one randomly chosen fruit group filled with distinct
 * random fruits, plus one or two fruits on the table. The player toggles squares on or off and
 * presses the check button, which succeeds when exactly currentFruitParentIndex + 1 squares are
 * on. canClick locks input after a win or loss, and canCheckClick stops the same wrong answer from
 * being checked again until a square changes.
 */
using System.Collections.Generic;
using UnityEngine;
using EduUtils;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Interface.Navigation;
using EduUtils.Interface;
using EduUtils.Sound;
using System;

public class FruitBox : FendeTo_MainGameScript
{
    public AudioClip[] _clips;
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;

    public LifeHUD lifeHUD;
    public ParticleSystemCleaner goodEffect;
    public ObjectSequence[] fruitsOnTable;
    public GameObject[] fruitsParents;
    public ObjectSequence[] squares;
    public GameObject checkButton;

    private Randomizer rndFruit;
    private Randomizer rndFruitsParent;
    private int currentFruitIndex;
    private int currentFruitParentIndex;
    private bool canClick;
    private bool canCheckClick;

    // Sound
    private SoundManager _sManager;
    private List<SoundClip> _soundClips;
    private SoundClip _goodFXSoundclip;
    private SoundClip _badFXSoundclip;

    // Use this for initialization
    void Start ()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        _soundClips = _sManager.addSounds(_clips, "VOICE");
        _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");

        // Fruit indexes are drawn from the first table sequence's children, and the same indexes
        // are set on the group sprites in DoAsk.
        rndFruit = new Randomizer(fruitsOnTable[0].children);
        rndFruitsParent = new Randomizer(fruitsParents,false);

        checkButton.AddComponent<MouseEventSystem>().MouseEvent += CheckButtonClicked;

        foreach (ObjectSequence square in squares)
        {
            square.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += SquareClicked;
        }

        DoAsk();
    }

    private void DoAsk()
    {
        currentFruitParentIndex = rndFruitsParent.getRandom();
        
        foreach (ObjectSequence item in squares)
        {
            if (item.CurrentChildIndex != 0)
            {
                item.setCurrentChildIndex(0);
            }
        }

        List<int> usedFruits = new List<int>();
        // Inactive children are included so that every sprite in the group gets a fruit.
        ObjectSequence[] sprites = fruitsParents[currentFruitParentIndex].GetComponentsInChildren<ObjectSequence>(true);
        foreach (ObjectSequence spr in sprites)
        {
            // Retries until an unused fruit index comes up, so the group never repeats a fruit;
            // the loop needs at least as many fruits as the group has sprites.
            do
            {
                currentFruitIndex = rndFruit.getRandom();
            } while (usedFruits.Contains(currentFruitIndex));
            usedFruits.Add(currentFruitIndex);
            spr.setCurrentChildIndex(currentFruitIndex);
        }

        foreach (GameObject item in fruitsParents)
        {
            if (item.activeSelf)
            {
                item.SetActive(false);
            }
        }

        fruitsParents[currentFruitParentIndex].SetActive(true);
        // Range with integer bounds excludes 2, so rNum is 0 or 1 and the second table fruit shows
        // about half the time.
        int rNum = UnityEngine.Random.Range(0, 2);
        fruitsOnTable[0].setCurrentChildIndex(rndFruit.getRandom());
        if (rNum > 0)
        {
            fruitsOnTable[1].setCurrentChildIndex(rndFruit.getRandom());
            fruitsOnTable[1].gameObject.SetActive(true);
        }
        else
        {
            fruitsOnTable[1].gameObject.SetActive(false);
        }

        canClick = true;
        canCheckClick = true;
    }

    private void SquareClicked(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && canClick)
        {
            canCheckClick = true;
            if (target.CurrentChildIndex == 0)
            {
                // A marked square shows child currentFruitParentIndex + 1, for example child 3 for
                // group 2; child 0 is empty.
                target.setCurrentChildIndex(currentFruitParentIndex+1);
            }
            else
            {
                target.setCurrentChildIndex(0);
            }
        }
    }

    private void CheckButtonClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && canClick && canCheckClick)
        {
            int currentCorrectCounter = 0;
            foreach (var item in squares)
            {
                // Squares are reset to 0 in DoAsk and toggle only between 0 and the group's child,
                // so this counts the marked squares.
                if (item.CurrentChildIndex-1 == currentFruitParentIndex)
                {
                    currentCorrectCounter++;
                }
            }
            // Group 2 therefore needs exactly three marked squares.
            if (currentCorrectCounter == currentFruitParentIndex + 1)
            {
                canClick = false;
                Debug.Log("Good click!");

                _goodFXSoundclip.Play();

                Instantiate(goodEffect, target.transform.position, Quaternion.identity).ParticleSystemDone += GoodEffectDone;
            }
            else
            {
                if (lifeHUD.decreaseLifes() <= 0)
                {
                    canClick = false;
                    Debug.Log("END GAME BAD!");
                    die(GOOD_BAD.BAD);
                }
                _badFXSoundclip.Play();
                Debug.Log("Bad click!");
                // Blocks further checks, and further lost lives, until SquareClicked re-arms it.
                canCheckClick = false;

            }
        }
    }

    private void GoodEffectDone(ParticleSystemEvent target)
    {
        // The game ends only when the group picker has no numbers left.
        if (!rndFruitsParent.randomRule.hasNumbersLeft())
        {
            Debug.Log("END GAME GOOD!");
            die(GOOD_BAD.GOOD);
            return;
        }

        DoAsk();
    }

}
