/*
 * Runs a craftsman-and-tool quiz: a craftsman slides in and tools appear, one of which belongs to
 * his trade. PutQ picks the trade, fills the other slots with tools from other trades, shuffles
 * them, and spawns them with click handlers on each chosen tool sprite. OnItemClick compares the
 * clicked item's trade with the asked one. A hit moves the tool to the centre, colours it and
 * spawns stars; when they end, EffectDone fades the pair out and asks again or ends the game. A
 * miss costs a life and fades the wrong tool, locking clicks until that fade ends.
 */
using DG.Tweening;
using EduUtils;
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CraftsmenGame : FendeTo_MainGameScript {
    public LifeHUD _lifeHud;
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;
    public ParticleSystemCleaner _starsFX;
    public Transform[] _spawnPositions;
    public Transform _tempCenterPosition;
    public ObjectSequence _craftsmenItem;
    public ObjectSequence _craftsmen;
    public int toAsk;
    [ReadOnly]
    public int asked = 0;


    private Randomizer _jobRandom;
    /// <summary>
    /// Tool holders spawned for the current question; PutQ destroys them before it spawns new ones.
    /// </summary>
    private List<ObjectSequence> _spawnedItems;
    /// <summary>
    /// Set back to true only at the end of the single-target DoFade coroutine, after a wrong tool
    /// or the chosen tool has faded out.
    /// </summary>
    private bool _canClick = true;
    /// <summary>
    /// The correct tool sprite, faded out in EffectDone.
    /// </summary>
    private GameObject _lastClicked;
    private SoundManager _sManager;
    private SoundClip _goodFXSoundclip;
    private SoundClip _badFXSoundclip;
    /// <summary>
    /// Wrong tool sprites already tapped in this question, so each one costs a life only once.
    /// </summary>
    private List<GameObject> _clickedTargets;

    private void Start() {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");
        _jobRandom = new Randomizer(_craftsmenItem.children, false);
        PutQ();
    }

    private void PutQ() {
        // Refills the trade pool once every trade in it has been asked.
        if (!_jobRandom.randomRule.hasNumbersLeft()) {
            _jobRandom.randomRule.Reset();
        }
        int targetJob = _jobRandom.getRandom();
        // A fresh randomizer over all trades with the asked one blocked, so the three distractors
        // come from other trades.
        Randomizer otherToolsRandomizer = new Randomizer(_craftsmenItem.children);
        otherToolsRandomizer.randomRule.addBlock(targetJob);
        // Four entries: the answer plus three distractors, shuffled so the answer's slot varies;
        // since tools[i] is read once per spawn position, _spawnPositions may hold at most four
        // entries.
        int[] tools = new int[] { targetJob, otherToolsRandomizer.getRandom(), otherToolsRandomizer.getRandom(), otherToolsRandomizer.getRandom() };
        ArrayUtils.randomize(ref tools);
        if (_spawnedItems != null && _spawnedItems.Count>0) {
            foreach (ObjectSequence item in _spawnedItems) {
                Destroy(item.gameObject);
            }
        }
        _spawnedItems = new List<ObjectSequence>();
        for (int i = 0; i < _spawnPositions.Length; i++) {
            ObjectSequence tempSpawned = Instantiate(_craftsmenItem);
            tempSpawned.transform.position = _spawnPositions[i].position;
            // The child index is the trade; that child's own ObjectSequence holds several sprites
            // for the trade's tool, and one is picked at random.
            tempSpawned.setCurrentChildIndex(tools[i]);
            ObjectSequence toolSprites = tempSpawned.CurrentChild.GetComponent<ObjectSequence>();
            Randomizer tempRandomizer = new Randomizer(toolSprites.children);
            toolSprites.setCurrentChildIndex(tempRandomizer.getRandom());
            // The handler sits on the tool sprite, so OnItemClick climbs to the root to learn
            // which trade was clicked.
            toolSprites.CurrentChild.AddComponent<MouseEventSystem>().MouseEvent += OnItemClick;
            tempSpawned.transform.DOMove(tempSpawned.transform.position, 1f, false).
                From(13, true, false).
                From(new Vector3(13, tempSpawned.transform.position.y), true
                , false).SetEase(Ease.OutExpo).
                SetDelay(i * 0.01f);
            _spawnedItems.Add(tempSpawned);
        }
        _craftsmen.setCurrentChildIndex(targetJob);
        // A trade asked again after the pool reset was faded out the last time it was shown.
        _craftsmen.CurrentChild.GetComponent<SpriteRenderer>().DOFade(1, 0);
        Vector3 from = new Vector3(-12, _craftsmen.transform.position.y);
        _craftsmen.transform.DOMove(_craftsmen.transform.position, 1f, false).From(from, true
                , false).SetEase(Ease.OutExpo);
        // Reset mode snaps the alpha of every sprite in the new holders to 1 at once.
        StartCoroutine(DoFade(_spawnedItems.ToArray(), 1f, true));
        _clickedTargets = new List<GameObject>();
    }

    private void OnItemClick(GameObject target, MouseEventType type) {
        if (type == MouseEventType.MouseDown) {
            if (_canClick) {
                // Each holder is instantiated without a parent, so the clicked sprite's root is
                // its holder.
                ObjectSequence root = target.transform.root.GetComponent<ObjectSequence>();
                if (root.CurrentChildIndex == _jobRandom.randomRule.getLastBlock()) {
                    Debug.Log("GOOD!");
                    _canClick= false;
                    // The good sound and the stars wait until the 0.5 s move to the centre is
                    // done.
                    root.transform.DOMove(_tempCenterPosition.position, 0.5f, false).OnComplete(() => {
                        _goodFXSoundclip.Play();
                        Instantiate(_starsFX, target.transform.position, transform.rotation).ParticleSystemDone += EffectDone;
                    });
                    target.GetComponent<CraftsmenObject>().SetColored();
                    
                    // Every other holder fades to zero over 0.5 s.
                    ObjectSequence[] remaining = _spawnedItems.Where(x => x != root).ToArray();
                    StartCoroutine(DoFade(remaining, 0, false));
                    
                    _lastClicked = target;
                } else {
                    if (_clickedTargets.Contains(target)) { return; }
                    // Stays false until DoFade(target) ends its 0.5 s fade, so misses are handled
                    // one at a time; on game over it stays false.
                    _canClick = false;
                    _clickedTargets.Add(target);
                    if (_lifeHud.decreaseLifes() <= 0) {
                        Debug.Log("GAME LOST! STUPID KID!");
                        die(GOOD_BAD.BAD);
                        return;
                    }
                    _badFXSoundclip.Play();
                    Debug.Log("BAD!");
                    StartCoroutine(DoFade(target));
                }
            }
        }
    }

    private void EffectDone(ParticleSystemEvent target) {
        // This coroutine also sets _canClick back to true once the chosen tool has faded, about
        // 0.5 s after this call.
        StartCoroutine(DoFade(_lastClicked));
        // The count and the next question wait for the craftsman's 0.65 s fade.
        _craftsmen.CurrentChild.GetComponent<SpriteRenderer>().DOFade(0, 0.65f).OnComplete(() => {
            asked++;
            if (asked >= toAsk) {
                Debug.Log("END GAME GOOD");
                die(GOOD_BAD.GOOD);
                return;
            }
            PutQ();
        });
    }

    /// <summary>
    /// Starts a fade on every sprite under each holder: to alpha side at once when reset is true,
    /// otherwise over 0.5 s. It does not wait for the tweens; the coroutine ends after one frame.
    /// </summary>
    private IEnumerator DoFade(ObjectSequence[] _objects, float side, bool reset) {
        foreach (ObjectSequence seq in _objects) {
            SpriteRenderer[] comps = seq.GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer comp in comps) {
                comp.DOFade(side, reset ? 0 : 0.5f);
            }
        }
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Fades one sprite out over 0.5 s, waits for the tween to finish and for the end of a frame,
    /// then allows clicks again.
    /// </summary>
    private IEnumerator DoFade(GameObject target) {
        yield return target.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).WaitForCompletion();
        yield return new WaitForEndOfFrame();
        _canClick = true;
    }
}
