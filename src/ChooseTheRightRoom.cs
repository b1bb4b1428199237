/*
 * Runs a matching round in which a random picture is shown and four randomly drawn rooms pop in at
 * shuffled positions. The player must click the room whose shown child index matches the picture
 * randomizer's getLastBlock value. A right click plays stars, and when they finish EffectDone
 * either wins or starts a fade. OnFadeDone calls Clear while the screen is covered and PutQ once
 * it clears. A wrong click costs a life and disables that room, and rooms slide on hover while
 * clicks are allowed.
 */
using UnityEngine;
using EduUtils;
using EduUtils.GameUtil;
using System;
using EduUtils.Events;
using EduUtils.Visual;
using System.Linq;
using DG.Tweening;

public class ChooseTheRightRoom : FendeTo_MainGameScript
{
    public LifeHUD _lifeHud;

    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;

    public ParticleSystemCleaner _starsFX;

    /// <summary>
    /// Number of right answers that wins the game; EffectDone compares _asked against it after each
    /// stars effect.
    /// </summary>
    public int _toAsk;
    [ReadOnly]
    public int _asked;

    public ObjectSequence _roomPrefab;
    public ObjectSequence _imagePrefab;

    public Material _grayScaleMaterial;

    /// <summary>
    /// Needs at least four entries, since PutQ shuffles this array in place and places one room at
    /// each of the first four.
    /// </summary>
    public Transform[] _roomPositions;

    Randomizer _imageRandomnes;
    /// <summary>
    /// One randomizer per picture kind, built from children 0 to 3 of the picture prefab, so PutQ
    /// can only handle picture indices 0 to 3.
    /// </summary>
    Randomizer[] _imageChildRandomnes;
    Randomizer _roomRandom;

    ObjectSequence _currentImage;
    ObjectSequence[] _rooms;

    /// <summary>
    /// Spawn position of each room, indexed like _rooms. Hover tweens start from and return to
    /// these values, so repeated enter and exit do not drift.
    /// </summary>
    Vector3[] _originalRoomPositions;

    /// <summary>
    /// Gates both clicks and hover. It is false during the intro animation, after a right answer
    /// and after a lost game.
    /// </summary>
    [SerializeField]
    bool _canClick = true;

    EduUtils.Sound.SoundManager _sManager;
    EduUtils.Sound.SoundClip _goodFXSoundclip;
    EduUtils.Sound.SoundClip _badFXSoundclip;

    EduUtils.Visual.FadeScreen.FadeScreen _fsScreen;

    void Start ()
    {
        _imageRandomnes = new Randomizer(_imagePrefab.children);
        _imageChildRandomnes = new Randomizer[]{
            new Randomizer(_imagePrefab.GetSavedComponentAt<ObjectSequence>(0).children),
            new Randomizer(_imagePrefab.GetSavedComponentAt<ObjectSequence>(1).children),
            new Randomizer(_imagePrefab.GetSavedComponentAt<ObjectSequence>(2).children),
            new Randomizer(_imagePrefab.GetSavedComponentAt<ObjectSequence>(3).children),
        };

        EduUtils.Sound.SoundManager.reset();
        _sManager = EduUtils.Sound.SoundManager.getInstance();
        _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");

        // Starts invisible so the first round can be seen; its fade events drive the round changes
        // through OnFadeDone.
        _fsScreen = EduUtils.Visual.FadeScreen.FadeScreen.CreateFadeScreen(EduUtils.Visual.FadeScreen.FadeState.INVISIBLE, "foreground99");
        _fsScreen.FadeEvent += OnFadeDone;

        _roomRandom = new Randomizer(_roomPrefab.children);

        MouseEventProccessor.Instance.captureMouseMouveEvents = true;

        // Clicks stay off until the last room's intro rotation completes in PutQ.
        _canClick = false;
        PutQ();
    }

    void OnFadeDone(EduUtils.Visual.FadeScreen.FadeScreen target, EduUtils.Visual.FadeScreen.FadeState state)
    {
        if(state == EduUtils.Visual.FadeScreen.FadeState.INVISIBLE)
        {
            PutQ();
        }
        else if(state == EduUtils.Visual.FadeScreen.FadeState.VISIBLE)
        {
            Clear();
        }
    }

    void Clear()
    {
        // Refills the picture randomizer once it is used up, so PutQ, which runs on the next
        // INVISIBLE event, can draw again.
        if (!_imageRandomnes.randomRule.hasNumbersLeft())
        {
            _imageRandomnes.randomRule.Reset();
        }

        if (_currentImage)
        {
            Destroy(_currentImage.gameObject);
        }

        if (_rooms != null)
        {
            if (_rooms.Length > 0)
            {
                foreach (var item in _rooms)
                {
                    if (item != null)
                    {
                        Destroy(item.gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Draws qIndex for the picture kind, then a variant inside that kind from the kind's own
    /// randomizer. It then builds four rooms whose shown children come from the room randomizer.
    /// </summary>
    void PutQ()
    {
        //Get random picture, set it to object

        int qIndex = _imageRandomnes.getRandom();

        if(_currentImage != null)
        {
            Destroy(_currentImage.gameObject);
        }

        _currentImage = Instantiate(_imagePrefab);
        _currentImage.setCurrentChildIndex(qIndex);

        ObjectSequence currentImageObject = _currentImage.GetSavedComponentAt<ObjectSequence>(qIndex);
        
        if (!_imageChildRandomnes[qIndex].randomRule.hasNumbersLeft())
        {
            _imageChildRandomnes[qIndex].randomRule.Reset();
        }
        currentImageObject.setCurrentChildIndex(_imageChildRandomnes[qIndex].getRandom());

        SpriteRenderer[] sprites = _currentImage.GetComponentsInChildren<SpriteRenderer>();

        foreach (var item in sprites)
        {
            // Each sprite of the picture fades from transparent to opaque over 0.5 s, starting
            // after a 1 s delay.
            item.DOFade(1.0f, 0.5f).From(0.0f).SetDelay(1.0f);
        }

        // Sorting by a fresh random key shuffles the positions, so the rooms land in a new order
        // each round.
        _roomPositions = _roomPositions.OrderBy(x => UnityEngine.Random.value).ToArray();

        _rooms = new ObjectSequence[]
        {
            Instantiate(_roomPrefab, _roomPositions[0].position,Quaternion.identity),
            Instantiate(_roomPrefab, _roomPositions[1].position,Quaternion.identity),
            Instantiate(_roomPrefab, _roomPositions[2].position,Quaternion.identity),
            Instantiate(_roomPrefab, _roomPositions[3].position,Quaternion.identity),
        };

        _originalRoomPositions = new Vector3[_roomPositions.Length];

        // Reset each round so the four rooms draw from a full set.
        _roomRandom.randomRule.Reset();
        for (int i = 0; i < _rooms.Length; ++i)
        {
            int ind = i;
            ObjectSequence room = _rooms[i];
            room.setCurrentChildIndex(_roomRandom.getRandom());
            // Rooms pop in one after another: room i scales up and rotates out of a ±20 degree
            // tilt starting at i × 0.5 s. With four rooms, the last finishes at 1.5 + 0.5 = 2 s.
            room.transform.DOScale(1,0.5f).From(0.0f).SetDelay(ind*0.5f);
            room.transform.DORotate(Vector3.zero, 0.5f).From(new Vector3(0,0,UnityEngine.Random.value <= 0.5f ? 20.0f : -20.0f)).SetDelay(ind * 0.5f).OnComplete(()=>
            {
                // ind is a per-iteration copy, so each closure sees its own index; only the last
                // room's completion enables clicks.
                if(ind == (_rooms.Length-1))
                {
                    _canClick = true;
                }
            });
            room.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += OnRoomClick;

            _originalRoomPositions[i] = room.transform.position;
        }

    }

    void OnRoomClick(ObjectSequence target, MouseEventType type)
    {
        if(type == MouseEventType.CLICK && _canClick)
        {
            // A room is right when its shown child index equals getLastBlock on the picture
            // randomizer's rule.
            if(target.CurrentChildIndex == _imageRandomnes.randomRule.getLastBlock())
            {
                _canClick = false;
                Debug.Log("GOOD!");
                _goodFXSoundclip.Play();
                // The picture slides onto the chosen room while the stars play; EffectDone runs
                // when the particle system reports that it is done.
                _currentImage.transform.DOMove(target.transform.position, 0.5f);

                Instantiate(_starsFX, target.transform.position, Quaternion.identity).ParticleSystemDone += EffectDone;

                foreach (var room in _rooms)
                {
                    if(room != target)
                    {
                        // Tweens on the other rooms are killed before the rooms are destroyed, so
                        // no tween keeps driving a destroyed transform.
                        room.transform.DOKill(false);
                        Destroy(room.gameObject);
                    }
                }
            }
            else
            {
                // Losing the last life ends the game with a loss and skips the wrong-answer
                // effects.
                if(_lifeHud.decreaseLifes() <= 0)
                {
                    _canClick = false;
                    Debug.Log("GAME LOST!");
                    die(GOOD_BAD.BAD);
                    return;
                }

                target.CurrentChild.GetComponent<SpriteRenderer>().material = _grayScaleMaterial;
                target.transform.DOScale(0.75f, 0.5f);
                target.transform.DORotate(new Vector3(0, 0, UnityEngine.Random.value <= 0.5f ? 10.0f : -10.0f), 0.5f);
                _badFXSoundclip.Play();
                // Unsubscribing keeps this room from costing further lives or reacting to hover.
                target.gameObject.GetComponent<SequenceMouseEvent>().MouseEvent -= OnRoomClick;
            }
        }

        // Hover runs only while clicks are allowed, so after a right click this block does
        // nothing.
        if (_canClick)
        {
            int index = Array.IndexOf(_rooms, target);

            if (type == MouseEventType.ENTER)
            {
                var originalPos = _originalRoomPositions[index];

                target.transform.DOKill(false);
                target.transform.position = originalPos;

                // The room snaps back to its spawn point, then slides 0.5 toward the centre over
                // 0.25 s. For example, x = -3 moves to -2.5 and x = 2 moves to 1.5.
                target.transform.DOMoveX(originalPos.x < 0 ? originalPos.x + 0.5f : originalPos.x - 0.5f, 0.25f);
            }
            else if (type == MouseEventType.EXIT)
            {
                var originalPos = _originalRoomPositions[index];

                // Cuts any running slide and returns the room to its spawn x.
                target.transform.DOKill(false);
                target.transform.DOMoveX(originalPos.x, 0.25f);
            }
        }
    }

    void EffectDone(ParticleSystemEvent target)
    {
        _asked++;
        if (_asked >= _toAsk)
        {
            Debug.Log("END GAME GOOD!");
            die(GOOD_BAD.GOOD);
            return;
        }

        // If the game is not yet won, the fade runs, and OnFadeDone clears the round and builds
        // the next one.
        _fsScreen.FadeInOut(0.7f, 0.5f);
    }
}
