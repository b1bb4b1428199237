/*
 * Runs a counting exercise in which each task shows a number and a vegetable type, and the player
 * marks vegetables in a grid and presses that task's check button. Start wires click handlers,
 * randomizes every task and shows only the first. VegetableClicked toggles a vegetable's mark, and
 * CheckButtonClicked accepts when exactly the required count of the asked type is marked. A
 * correct check flies the marked vegetables to the girl, and after the stars effect GoodEffectDone
 * reveals the next task or ends the game; wrong checks cost lives.
 */
using System.Collections.Generic;
using UnityEngine;
using EduUtils;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Sound;
using DG.Tweening;

public class VegetablePicker : FendeTo_MainGameScript {

    public AudioClip[] _clips;
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;

    public LifeHUD lifeHUD;

    public ParticleSystemCleaner goodEffect;
    public ObjectSequence girlSequence;
    /// <summary>
    /// numbersSequences, vegetablesSequences and checkButtons are parallel arrays indexed by the
    /// same task number.
    /// </summary>
    public ObjectSequence[] numbersSequences;
    public ObjectSequence[] vegetablesSequences;

    public GameObject[] checkButtons;
    /// <summary>
    /// Row i is accepted when the asked vegetable sequence shows child i, so rows follow that
    /// sequence's child order.
    /// </summary>
    public MultiDimensionalGameObjectArray[] vegetables;
    /// <summary>
    /// Same shape as vegetables; each entry must be the first child of the matching vegetable,
    /// since that child is toggled as the mark and this array is read back.
    /// </summary>
    public MultiDimensionalGameObjectArray[] checkedVegetables;
    
    public float moveTime = 0.5f;

    private Randomizer rndVegetables;

    private int currentVegetablesToAsk = 0;
    private bool canClick = false;
    /// <summary>
    /// Cleared after a wrong check so the same selection cannot be checked twice; toggling any
    /// vegetable sets it again.
    /// </summary>
    private bool canOkButtonClick = false;

    private SoundManager _sManager;
    private List<SoundClip> _soundClips;

    private SoundClip _goodFXSoundclip;
    private SoundClip _badFXSoundclip;

    private void Start()
    {
        SoundManager.reset();

        _sManager = SoundManager.getInstance();

        _soundClips = _sManager.addSounds(_clips, "VOICE");

        _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");

        // The type randomizer is built from the first vegetable sequence's children and its index
        // is applied to every sequence, so all vegetable sequences must share that child order.
        rndVegetables = new Randomizer(vegetablesSequences[0].children, true);

        foreach (var checkButton in checkButtons)
        {
            checkButton.AddComponent<MouseEventSystem>().MouseEvent += CheckButtonClicked;
        }

        for (int i = 0; i < vegetables.Length; i++)
        {
            for (int j = 0; j < vegetables[i].Length; j++)
            {
                vegetables[i][j].AddComponent<MouseEventSystem>().MouseEvent += VegetableClicked;
            }
        }

        currentVegetablesToAsk = 0;
        checkButtons[0].SetActive(true);
        for (int i = 0; i < numbersSequences.Length; i++)
        {
            // Random.Range with ints excludes the upper bound, so any child of the number sequence
            // can be picked.
            numbersSequences[i].setCurrentChildIndex(Random.Range(0, numbersSequences[i].children.Length));
            vegetablesSequences[i].setCurrentChildIndex(rndVegetables.getRandom());
          
            // Only task 0 starts visible; later tasks are revealed one at a time by
            // GoodEffectDone.
            if (i > 0)
            {
                HideNumberOrVegetable(numbersSequences[i], false);
                HideNumberOrVegetable(vegetablesSequences[i], false);
                checkButtons[i].SetActive(false);
            }
        }

        DoAsk();
    }

    /// <summary>
    /// Despite its name this only sets the active state, so passing true shows the object.
    /// </summary>
    private void HideNumberOrVegetable(ObjectSequence numberOrVegetable, bool active)
    {
        numberOrVegetable.gameObject.SetActive(active);
    }

    /// <summary>
    /// Prepares a task: girl child 0, all marks cleared, both click flags enabled.
    /// </summary>
    private void DoAsk()
    {
        girlSequence.setCurrentChildIndex(0);
        ResetClickedVegetables();
        canOkButtonClick = true;
        canClick = true;
    }

    private void ResetClickedVegetables()
    {
        for (int i = 0; i < checkedVegetables.Length; i++)
        {
            for (int j = 0; j < checkedVegetables[i].Length; j++)
            {
                if (checkedVegetables[i][j].activeSelf)
                {
                    checkedVegetables[i][j].SetActive(false);
                }
            }
        }
    }

    private void VegetableClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseUpAsButton && canClick)
        {
            canOkButtonClick = true;

            GameObject _mark = target.transform.GetChild(0).gameObject;
            _mark.SetActive(!_mark.activeSelf);
        }
    }

    private void CheckButtonClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseUpAsButton && canClick && canOkButtonClick)
        {
            // The button's position in checkButtons is the task index.
            int _checkButtonIndex = System.Array.IndexOf(checkButtons, target);

            var _checkedVegetables = GetCheckedVegetables(vegetablesSequences[_checkButtonIndex].CurrentChildIndex);

            // Number child index k asks for k+1 marks, all in the asked row; index 2 needs three
            // there and none elsewhere. A stray mark makes the list null, and a null count never
            // equals an int. No marks gives 0, which never matches.
            if (_checkedVegetables?.Count == numbersSequences[_checkButtonIndex].CurrentChildIndex + 1)
            {
                canClick = false;

                Debug.Log("Good click!");
                _goodFXSoundclip.Play();

                girlSequence.setCurrentChildIndex(1);
                foreach (var clickedVegetable in _checkedVegetables)
                {
                    clickedVegetable.transform.GetChild(0).gameObject.SetActive(false);

                    clickedVegetable.transform.DOScale(0, moveTime).SetEase(Ease.Linear);
                    // Accepted vegetables shrink while flying to the girl and are deactivated on
                    // arrival, so they are gone for later tasks.
                    clickedVegetable.transform.DOMove(girlSequence.transform.position, moveTime).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        clickedVegetable.SetActive(false);
                    });
                }

                // Moving to the next task waits for this stars effect to finish.
                Instantiate(goodEffect, target.transform.position, Quaternion.identity).ParticleSystemDone += GoodEffectDone;
            }
            else
            {
                // On the last life die(GOOD_BAD.BAD) is called, but the bad sound and sad pose below still
                // run.
                if (lifeHUD.decreaseLifes() <= 0)
                {
                    canClick = false;

                    Debug.Log("END GAME BAD!");

                    die(GOOD_BAD.BAD);
                }

                canOkButtonClick = false;

                _badFXSoundclip.Play();

                Debug.Log("Bad click!");
                girlSequence.setCurrentChildIndex(2);
            }
        }
    }

    private void GoodEffectDone(ParticleSystemEvent target)
    {
        // Hides the finished task. After the last task it ends the game with a win; otherwise it
        // shows the next task, and DoAsk clears the marks.
        checkButtons[currentVegetablesToAsk].SetActive(false);
        HideNumberOrVegetable(numbersSequences[currentVegetablesToAsk], false);
        HideNumberOrVegetable(vegetablesSequences[currentVegetablesToAsk], false);

        currentVegetablesToAsk++;
        if (currentVegetablesToAsk >= numbersSequences.Length)
        {
            Debug.Log("END GAME GOOD!");
            die(GOOD_BAD.GOOD);
        }
        else
        {
            HideNumberOrVegetable(numbersSequences[currentVegetablesToAsk], true);
            HideNumberOrVegetable(vegetablesSequences[currentVegetablesToAsk], true);
            checkButtons[currentVegetablesToAsk].SetActive(true);

            DoAsk();
        }
    }

    /// <summary>
    /// Collects the marked vegetables of the asked row, returning null as soon as a mark is found
    /// in any other row; an empty list means nothing is marked.
    /// </summary>
    private List<GameObject> GetCheckedVegetables(int goodVegetableIndex)
    {
        var _checkedVegetables = new List<GameObject>();

        for (int i = 0; i < vegetables.Length; i++)
        {
            for (int j = 0; j < vegetables[i].Length; j++)
            {
                if (checkedVegetables[i][j].activeSelf)
                {
                    if (i != goodVegetableIndex)
                    {
                        return null;
                    }

                    _checkedVegetables.Add(vegetables[i][j]);
                }
            }
        }

        return _checkedVegetables;
    }
}
