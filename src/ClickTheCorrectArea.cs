/*
 * Runs a listening game in which a picture is chosen at random, a voice clip names one of its
 * areas, and the player must click the matching target. Each AreaDefinition pairs _answers[i] with
 * _clickableTargets[i], because a click is judged by comparing the target's array index with the
 * current question index. A right click locks input, shows the target's bubu child and spawns a
 * particle effect. When that effect ends, the game asks the next question, loads another picture,
 * or wins after _toAsk pictures. A wrong click costs a life. Every name in _answers must match the
 * Name of a SoundClip made from _clips.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;
using EduUtils;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Sound;

/// <summary>
/// One picture's questions: _answers[i] names the voice clip for _clickableTargets[i], so both
/// arrays must keep the same order.
/// </summary>
[Serializable]
public class AreaDefinition
{
    public string pictureID;
    public string[] _answers;
    public GameObject[] _clickableTargets;
}

public class ClickTheCorrectArea : FendeTo_MainGameScript
{
    public List<AreaDefinition> areaDefinitions = new List<AreaDefinition>();
    public AudioClip[] _clips;
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;
    public LifeHUD _lifeHUD;
    public ParticleSystemCleaner _goodEffect;
    public ObjectSequence _pictureSequence;
    public GameObject _relistenButton;
    /// <summary>
    /// Counts pictures, not questions, that must be finished before the game is won.
    /// </summary>
    [Range(1,5)]
    public int _toAsk;
    [ReadOnly]
    public int _asked;


    /// <summary>
    /// Gates both target clicks and the replay button; it is false from a right answer until
    /// GetRandomQ asks the next question.
    /// </summary>
    private bool _canClick = true;
    private Randomizer _definitionRandom;
    private Randomizer _questionRandom;
    private AreaDefinition _areaDefinition;
    /// <summary>
    /// Targets already answered right in the current picture; further clicks on them are ignored.
    /// </summary>
    private List<GameObject> _blockedTargets;
    /// <summary>
    /// The last wrong target clicked for the current question, so clicking it again costs no
    /// further life until another target is clicked or a new question is asked.
    /// </summary>
    private GameObject _lastTarget;
    private SoundManager _sManager;
    private List<SoundClip> _soundClips;
    private SoundClip _goodFXSoundclip;
    private SoundClip _badFXSoundclip;
    private List<GameObject> _spawnedBubu = new List<GameObject>();

    void Start()
    {
        SoundManager.reset();

        _sManager = SoundManager.getInstance();
        _soundClips = _sManager.addSounds(_clips,"VOICE");
        _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");

        // Picks picture indices; LoadDefinition uses the same index for areaDefinitions and for
        // the child shown by _pictureSequence.
        _definitionRandom = new Randomizer(areaDefinitions);

        _relistenButton.AddComponent<MouseEventSystem>().MouseEvent += DoListen;

        // Checks each answer name against the loaded voice clips; the break stops at the first
        // missing name in a definition, so only that one is logged per definition.
        for (int i = 0; i < areaDefinitions.Count; i++)
        {
            foreach (string definition in areaDefinitions[i]._answers)
            {
                if (!Exists(definition))
                {
                    Debug.LogError(definition + " sound not found!");
                    break;
                }
            }
        }

        LoadDefinition();

    }

    private bool Exists(string s)
    {
        return _soundClips.Find(e => e.Name == s) != null;
    }

    private void DoListen(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && _canClick)
        {
            // The code treats getLastBlock() as the current question index, so this replays the
            // clip named by that answer; a clip that is still playing is not restarted.
            if (!_sManager.IsPlaying(_soundClips.Find(e => e.Name == _areaDefinition._answers[_questionRandom.randomRule.getLastBlock()])))
            {
                _sManager.Play(_soundClips.Find(e => e.Name == _areaDefinition._answers[_questionRandom.randomRule.getLastBlock()]));
            }
        }
    }

    private void LoadDefinition()
    {
        var index = _definitionRandom.getRandom();
        _areaDefinition = areaDefinitions[index];
        _pictureSequence.setCurrentChildIndex(index);

        _questionRandom = new Randomizer(_areaDefinition._answers);

        // A MouseEventSystem is added to every target on each load; OnTargetClick is detached
        // again from each target once it is answered right.
        foreach (GameObject target in _areaDefinition._clickableTargets)
        {
            target.AddComponent<MouseEventSystem>().MouseEvent += OnTargetClick;
        }

        // The block list and bubu list start empty for each picture; EffectDone destroys the
        // previous picture's bubus before calling this.
        _blockedTargets = new List<GameObject>();
        _spawnedBubu = new List<GameObject>();
        GetRandomQ();
    }

    private void OnTargetClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && _canClick)
        {
            if (IsBlocked(target))
                return;


            // Example: clicking _clickableTargets[2] while the question index is 2 counts as
            // right; any other unblocked target counts as wrong.
            if (Array.IndexOf(_areaDefinition._clickableTargets, target) == _questionRandom.randomRule.getLastBlock())
            {
                Debug.Log("Good!");
                _canClick = false;
                AddBlock(target);

                // The target must have a child named bubu; child 0 is hidden while bubu shows.
                GameObject bubu = target.transform.Find("bubu").gameObject;
                target.transform.GetChild(0).gameObject.SetActive(false);
                target.GetComponent<MouseEventSystem>().MouseEvent -= OnTargetClick;
                bubu.SetActive(true);

                // bubu stays fully opaque for 3 seconds and fades out over 0.5 seconds; it is
                // destroyed at 3.6 seconds, just after the fade ends.
                bubu.GetComponent<SpriteRenderer>().DOFade(0.0f,0.5f).SetDelay(3).From(1f);

                Destroy(bubu, 3.6f);
                _spawnedBubu.Add(bubu);
                    
                _goodFXSoundclip.Play();
                // The next step waits for this effect: its ParticleSystemDone event calls
                // EffectDone.
                Instantiate(_goodEffect,target.transform.position,transform.rotation).ParticleSystemDone += EffectDone;


            }
            else
            {
                //for the bad clicky
                if (_lastTarget == target)
                    return;

                // decreaseLifes returns the remaining lives; at zero or below, input closes and
                // the game ends, and the bad sound and _lastTarget are still set after that.
                if (_lifeHUD.decreaseLifes() <= 0)
                {
                    _canClick = false;
                    Debug.Log("LOOSER!");
                    die(GOOD_BAD.BAD);
                }

                _badFXSoundclip.Play();
                _lastTarget = target;
                Debug.Log("Bad. LOL");
            }
        }
    }

    /// <summary>
    /// Runs after each right answer: with questions left it asks the next one, otherwise it counts
    /// the picture as done.
    /// </summary>
    private void EffectDone(ParticleSystemEvent target)
    {
        if (!_questionRandom.randomRule.hasNumbersLeft())
        {
            // _asked counts finished pictures, this one included, so _toAsk pictures are played
            // before die(GOOD_BAD.GOOD).
            _asked++;
            if (_asked >= _toAsk)
            {
                Debug.Log("END GAME GOOD!");
                die(GOOD_BAD.GOOD);
            }
            else
            {

                // A leftover bubu may already be destroyed by its 3.6 second timer, hence the null
                // check; DOKill stops any fade still running on the rest.
                foreach (GameObject bubu in _spawnedBubu)
                {
                    if (bubu != null)
                    {
                        bubu.GetComponent<SpriteRenderer>().DOKill();
                        Destroy(bubu);
                    }
                }

                LoadDefinition();
            }
        }
        else
        {
            GetRandomQ();
        }
    }

    #region Question Methods

    /// <summary>
    /// Draws the next question, reopens input, forgets the last wrong target and plays the
    /// question's clip by calling DoListen with a null target.
    /// </summary>
    private void GetRandomQ()
    {
        var index = _questionRandom.getRandom();
        Debug.Log("Asking for: " + _areaDefinition._answers[index]);
        _canClick = true;
        _lastTarget = null;
        DoListen(null, MouseEventType.CLICK);

    }

    #endregion

    #region Area Methods

    private void AddBlock(GameObject target)
    {
        _blockedTargets.Add(target);
    }

    private bool IsBlocked(GameObject target)
    {
        return _blockedTargets.Contains(target);
    }

    #endregion

}
