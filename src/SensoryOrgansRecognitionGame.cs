/*
 * Runs a senses quiz: a picture drops in and a voice sentence plays, and the player taps the
 * answer for the sense it describes. PutQ draws a sense type, then a picture and its sentence
 * within that type, plays the sentence and resets the answers. A correct tap fades the picture and
 * spawns stars; when they end, EffectDone counts the answer and continues or ends the game. A
 * wrong tap greys that answer out and costs a life, once per answer. The relisten button replays
 * the current sentence.
 */
using DG.Tweening;
using EduUtils;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SensoryOrgansDefinition {
    public string typeID;
    /// <summary>
    /// _pictures, _sentences and _audioClips are read with one shared index, so they must be the
    /// same length and in the same order.
    /// </summary>
    public GameObject[] _pictures;
    public string[] _sentences;
    public AudioClip[] _audioClips;
}

public class SensoryOrgansRecognitionGame : FendeTo_MainGameScript {
    public LifeHUD _lifeHud;
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;
    public ParticleSystemCleaner _starsFX;
    public List<SensoryOrgansDefinition> _sensoryDefinitions;
    public GameObject _relistenButton;
    public ObjectSequence[] _answers;
    public Material _grayscaleMaterial;
    public Material _defaultMaterial;
    public int toAsk;

    [ReadOnly]
    public int asked = 0;

    private Randomizer _typeRandomnes;
    private bool _canClick = true;
    private SoundManager _sManager;
    private SoundClip _goodFXSoundclip;
    private SoundClip _badFXSoundclip;
    private List<ObjectSequence> _clickedTargets;
    private SensoryOrgansDefinition _definition;
    private GameObject _spawnedPicture;
    /// <summary>
    /// Holds the type index during PutQ, then the picture index, which also selects the sentence
    /// and the voice clip.
    /// </summary>
    private int _tempIndex = -1;
    private AudibleSound _currentAskedSound;
    private SoundClip _playingSoundClip;

    private void Start() {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");
        // The type randomizer spans the answers' children, and PutQ indexes _sensoryDefinitions
        // with its draw, so both must list the types in the same order.
        _typeRandomnes = new Randomizer(_answers[0].children);
        foreach (ObjectSequence target in _answers) {
            target.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += OnAnswerClick;
        }
        _relistenButton.AddComponent<MouseEventSystem>().MouseEvent += DoRelisten;
        PutQ();
    }

    private void DoRelisten(GameObject target, MouseEventType type) {
        if (type == MouseEventType.MouseDown) {
            if(_canClick)
                PlaySound();
        }
    }

    private void OnAnswerClick(ObjectSequence target, MouseEventType type) {
        if (type == MouseEventType.MouseDown) {
            if (_canClick) {
                // Correct when the child index shown by the tapped answer equals the type drawn in
                // PutQ.
                if (target.CurrentChildIndex == _typeRandomnes.randomRule.getLastBlock()) {
                    _canClick = false;
                    Debug.Log("GOOD!");
                    _goodFXSoundclip.Play();
                    _spawnedPicture.GetComponent<SpriteRenderer>().DOFade(0, 1).SetDelay(0.5f);
                    Instantiate(_starsFX, _spawnedPicture.transform.position,transform.rotation).ParticleSystemDone += EffectDone;
                    return;
                }
                // Each wrong answer greys out and costs a life only on its first tap; clicks stay
                // open after a miss.
                if (_clickedTargets.Contains(target)) { return; }
                _clickedTargets.Add(target);  // Make grayscale
                SpriteRenderer[] comps = target.GetComponentsInChildren<SpriteRenderer>();
                foreach (var item in comps) {
                    item.material = _grayscaleMaterial;
                }
                if (_lifeHud.decreaseLifes()<=0) {
                    Debug.Log("GAME LOST! STUPID KID!");
                    die(GOOD_BAD.BAD);
                    return;
                }
                Debug.Log("BAD.");
                _badFXSoundclip.Play();
            }
        }
    }

    private void EffectDone(ParticleSystemEvent target) {
        asked++;
        if (asked >= toAsk) {
            Debug.Log("END GAME GOOD!");
            die(GOOD_BAD.GOOD);
            return;
        }
        PutQ();
    }

    private void PutQ() {
        //1. Get random type
        _tempIndex = _typeRandomnes.getRandom();
        _definition = _sensoryDefinitions[_tempIndex];
        //2. Get random picture
        Randomizer tempDefRandomizer = new Randomizer(_definition._pictures);
        _spawnedPicture = Instantiate(_definition._pictures[tempDefRandomizer.getRandom()]);
        _spawnedPicture.transform.DOMoveY(2, 1).From(8).SetEase(Ease.OutExpo);
        //3. Audio sentence
        _tempIndex = tempDefRandomizer.randomRule.getLastBlock();
        Debug.Log("Asking: " + _definition._sentences[_tempIndex] + " -> " + _definition.typeID);
        PlaySound();
        ResetScene();
    }

    private void PlaySound() {
        // Ignores requests while the current voice clip is still playing, so relisten taps neither
        // restart it nor overlap it.
        if (_playingSoundClip != null && _sManager.IsPlaying(_playingSoundClip)) { return; }
        _sManager.CleanUp();
        _playingSoundClip = _sManager.addSound(_definition._audioClips[_tempIndex], "VOICE");
        _playingSoundClip.Play();
    }

    private void ResetScene() {
        _canClick = true;
        // A fresh list and the default material undo the previous question's greyed-out answers.
        _clickedTargets = new List<ObjectSequence>();
        foreach (ObjectSequence item in _answers) {
            SpriteRenderer[] comps= item.GetComponentsInChildren<SpriteRenderer>();
            foreach (var item2 in comps) {
                item2.material = _defaultMaterial;
            }
        }
    }
}
