/*
 * Runs a sorting game. A food drops into view, and the player clicks the food-type button whose
 * name appears in that food's name; wrong buttons cost lives. DoAsk picks and lowers a food,
 * FoodTypeButtonClicked judges clicks, and GoodEffectDone either ends the game or raises the food
 * and calls DoAsk again. The shared canClick flag is true only from the end of the drop tween
 * until a correct click or the final wrong click.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EduUtils;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Sound;
using DG.Tweening;

public class AnimalFood : FendeTo_MainGameScript
{
    public AudioClip[] _clips;
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;

    public LifeHUD lifeHUD;
    public ParticleSystemCleaner goodEffect;

    public ObjectSequence foodSequence;
    public GameObject[] foodTypeButtons;
    public SpriteRenderer[] foodTypeRenderer;

    public float foodMoveUpY = 8;
    public float originalFoodPositionY = 2.1f;
    /// <summary>
    /// Used as the duration in seconds of both the drop tween and the raise tween.
    /// </summary>
    public float foodMoveSpeed = 0.5f;
    /// <summary>
    /// The game is won once the number of asked foods reaches foodTypeButtons.Length times this
    /// value.
    /// </summary>
    public int toAskPerFoodType = 2;


    private Randomizer rndFoodTypes;
    private Randomizer rndFoods;
    private int currentFoodTypeIndex;
    private int currentFoodIndex;
    private List<int> usedFoodIndexes;
    private List<GameObject> badClicked;
    /// <summary>
    /// Public so that AnimalMouseController can read it when deciding whether to show a hover
    /// shadow.
    /// </summary>
    [HideInInspector]
    public bool canClick;
    /// <summary>
    /// Lower-cased name of the previous food, checked so that two rounds in a row avoid asking for
    /// the same type.
    /// </summary>
    private string lastFoodName;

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



        usedFoodIndexes = new List<int>();
        rndFoodTypes = new Randomizer(foodTypeButtons);
        rndFoods = new Randomizer(foodSequence.children);

        lastFoodName = "";

        foreach (var item in foodTypeButtons)
        {
            item.AddComponent<MouseEventSystem>().MouseEvent += FoodTypeButtonClicked;
        }

        DoAsk();
    }

    private void DoAsk()
    {
        currentFoodTypeIndex = rndFoodTypes.getRandom();
        badClicked = new List<GameObject>();
        // Undoes the 0.3 alpha dimming applied to the other buttons after the previous correct
        // click.
        for (int i = 0; i < foodTypeRenderer.Length; i++)
        {
            if (foodTypeRenderer[i].color.a != 1)
            {
                Color col = foodTypeRenderer[i].color;
                col.a = 1;
                foodTypeRenderer[i].color = col;
            }
        }

        // Draws foods until one is unused, belongs to the chosen type by name, and the previous
        // food was not of that type. After 1001 draws it gives up and keeps the last drawn food
        // anyway.
        int safeGuard = 0;
        do
        {
            currentFoodIndex = rndFoods.getRandom();
            foodSequence.setCurrentChildIndex(currentFoodIndex);
            safeGuard++;

            if (!usedFoodIndexes.Contains(currentFoodIndex) && foodSequence.CurrentChild.name.ToLower().Contains(foodTypeButtons[currentFoodTypeIndex].name.ToLower()) && !lastFoodName.Contains(foodTypeButtons[currentFoodTypeIndex].name.ToLower()))
            {
                break;
            }
        } while (safeGuard <= 1000);

        if (safeGuard > 1000)
        {
            Debug.Log("Force exited loop with counter: " + safeGuard);
        }

        usedFoodIndexes.Add(currentFoodIndex);
        lastFoodName = foodSequence.CurrentChild.name.ToLower();
        
        // Lowers the food into place; clicks are enabled only when the tween completes.
        foodSequence.transform.DOMoveY(originalFoodPositionY, this.foodMoveSpeed).SetEase(DG.Tweening.Ease.Linear).OnComplete(() =>
        {
            canClick = true;
        });
    }



    private void FoodTypeButtonClicked(GameObject target, MouseEventType type)
    {
        // Buttons already clicked wrongly this round are ignored, so each wrong button costs at
        // most one life per round.
        if (type == MouseEventType.CLICK && canClick && !badClicked.Contains(target))
        {
            int targetIndex = Array.IndexOf(foodTypeButtons, target);

            if (foodSequence.CurrentChild.name.ToLower().Contains(target.name.ToLower()))
            {
                canClick = false;
                Debug.Log("Good click!");

                _goodFXSoundclip.Play();

                // The renderer and button arrays are matched by index, so targetIndex selects the
                // chosen button's renderer, which stays at full alpha.
                for (int i = 0; i < foodTypeRenderer.Length; i++)
                {
                    if (i != targetIndex)
                    {
                        Color col = foodTypeRenderer[i].color;
                        col.a = 0.3f;
                        foodTypeRenderer[i].color = col;
                    }
                }

                Instantiate(goodEffect, target.transform.position, Quaternion.identity).ParticleSystemDone += GoodEffectDone;
            }
            else
            {
                // On the last life the game ends, but the bad sound still plays and the button is
                // still recorded.
                if(lifeHUD.decreaseLifes() <= 0)
                {
                    canClick = false;
                    Debug.Log("END GAME BAD!");
                    die(GOOD_BAD.BAD);
                }
                _badFXSoundclip.Play();
                Debug.Log("Bad click!");
                badClicked.Add(target);
            }
        }
    }

    private void GoodEffectDone(ParticleSystemEvent target)
    {
        // usedFoodIndexes grows by one per round, so with 3 buttons and toAskPerFoodType 2 the
        // sixth correct answer ends the game.
        if (usedFoodIndexes.Count >= foodTypeButtons.Length * this.toAskPerFoodType)
        {
            Debug.Log("END GAME GOOD!");
            die(GOOD_BAD.GOOD);
            return;
        }
        this.foodSequence.transform.DOMoveY(this.foodMoveUpY, this.foodMoveSpeed).SetEase(DG.Tweening.Ease.Linear).OnComplete(() =>
        {
            this.DoAsk();
        });
    }
}
