/*
 * Runs a rain game in which a kid stands at each spawn point holding a closed umbrella. A
 * repeating coroutine picks a cloud, rains, then strikes the kid whose _kidID equals the cloud
 * randomizer's getLastBlock value. Clicking toggles umbrellas: opening that kid's umbrella before
 * the strike scores, and an unopened umbrella at the strike costs a life through TakeLife.
 * EffectDone counts scores toward _toAsk, and both ending paths stop the coroutine before calling
 * die.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using EduUtils;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Visual;
using System.Linq;
using DG.Tweening;

public class ProtectKidFromRain : FendeTo_MainGameScript
{
    public LifeHUD _lifeHud;

    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;

    public AudioClip _thunderClip;
    public AudioClip _rainClip;

    public ParticleSystemCleaner _starsFX;

    public int _toAsk;
    [ReadOnly]
    public int _asked;
    public Transform _rainTransformImpact;
    public Transform _rainTransformNoImpact;

    /// <summary>
    /// Upper bound of each random wait in DoCloudLightning; at 1, both waits are exactly 1 s.
    /// </summary>
    [Range(1.0f, 3.0f)]
    public float _lightningDelay = 1.0f;

    public Transform _lightningPrefab;

    public Transform[] _spawnPoints;

    public ObjectSequence[] _clouds;

    public Kid _kidPrefab;

    List<Kid> _spawnedKids = new List<Kid>();

    Randomizer _kidRandom;
    Randomizer _lightningCloudRandom;
    Randomizer _umbrellaRandom;

    Coroutine _cloudLightningCoroutine;

    EduUtils.Sound.SoundManager _sManager;
    EduUtils.Sound.SoundClip _goodFXSoundclip;
    EduUtils.Sound.SoundClip _badFXSoundclip;
    EduUtils.Sound.SoundClip _thunderFXSoundclip;
    EduUtils.Sound.SoundClip _rainFXSoundclip;

    bool _canClick = false;
    bool _lightningActive;

    Transform _cloud;

    /// <summary>
    /// The kid that scored in the current cycle. Clicks on it are ignored until EffectDone clears
    /// it, so its umbrella stays open for the strike.
    /// </summary>
    GameObject _selectedTarget;
    /// <summary>
    /// The kid that last cost a life; it is cleared before each strike.
    /// </summary>
    GameObject _lastTarget;

    void Start()
    {
        EduUtils.Sound.SoundManager.reset();
        _sManager = EduUtils.Sound.SoundManager.getInstance();
        _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");
        _thunderFXSoundclip = _sManager.addSound(_thunderClip, "SFX");
        _rainFXSoundclip = _sManager.addSound(_rainClip, "SFX");

        _kidRandom = new Randomizer(_kidPrefab._kidSequence.children);
        _umbrellaRandom = new Randomizer(_kidPrefab._openedUmbrellaSequence.children);
        _lightningCloudRandom = new Randomizer(_clouds);
        PutQ();
    }

    void PutQ()
    {
        Clear();
        for (int i = 0; i < _spawnPoints.Length; i++)
        {
            var point = _spawnPoints[i];
            Kid k = Instantiate(_kidPrefab);
            k._kidID = i;

            k._kidSequence.setCurrentChildIndex(_kidRandom.getRandom());

            // One draw serves both umbrella sequences, so the open and closed umbrellas match.
            int ui = _umbrellaRandom.getRandom();

            k._openedUmbrellaSequence.setCurrentChildIndex(ui);
            k._closedUmbrellaSequence.setCurrentChildIndex(ui);

            k.CloseUmbrella();

            k.gameObject.AddComponent<MouseEventSystem>().MouseEvent += OnKidClick;

            k.transform.position = point.position;
            _spawnedKids.Add(k);
        }

        // The coroutine is kept so the ending paths can stop it.
        _cloudLightningCoroutine = StartCoroutine(DoCloudLightning(GetRandomCloud()));
    }
    
    IEnumerator DoCloudLightning(ObjectSequence cloud)
    {
        _canClick = false;
        foreach(var kid in _spawnedKids)
        {
            kid.CloseUmbrella();
        }

        // A float Random.Range between 1 and _lightningDelay, for example 1 to 3 s at the slider's
        // maximum.
        yield return new WaitForSeconds(UnityEngine.Random.Range(1.0f, _lightningDelay));

        _cloud = cloud.transform;
        _cloud.DOShakeRotation(1f, 25f, 5, 20, true);
        // Child 1 is the raining look, and it is set back to 0 at the end of the cycle. Clicks
        // open here, so the second wait is the player's time to react.
        cloud.setCurrentChildIndex(1);
        _canClick = true;
        
        _rainFXSoundclip.Play();

        yield return new WaitForSeconds(UnityEngine.Random.Range(1.0f, _lightningDelay));

        _thunderFXSoundclip.Play();
        _lastTarget = null;

        // While this is true, opening the target's umbrella no longer scores.
        _lightningActive = true;
        Transform lightning = Instantiate(_lightningPrefab, cloud.transform);
        var target = _spawnedKids.Where(x => x._kidID == _lightningCloudRandom.randomRule.getLastBlock()).FirstOrDefault();

        if (target != null)
        {
            if (!target._isUmbrellaOpened)
            {
                TakeLife(target.gameObject);
            }
        }

        lightning.localPosition = new Vector3(0.0f, -2.0f, 0.0f);

        SpriteRenderer rend = lightning.GetComponent<SpriteRenderer>();

        int loops = 5;
        float fadeTime = 0.25f;
        // Each yoyo loop fades toward 0.5 alpha or back. Five loops of 0.25 s last 1.25 s, and the
        // wait adds 2 s, for 3.25 s in all.
        rend.DOFade(0.5f, fadeTime).SetLoops(loops, LoopType.Yoyo);

        yield return new WaitForSeconds(fadeTime * loops + 2.0f);

        _sManager.StopAll();
        _lightningActive = false;
        Destroy(lightning.gameObject);
        _rainTransformImpact.gameObject.SetActive(false);
        _rainTransformNoImpact.gameObject.SetActive(false);
        cloud.setCurrentChildIndex(0);

        // Starting the next cycle from inside this one chains the cycles; the field is updated so
        // StopCoroutine targets the running one.
        _cloudLightningCoroutine = StartCoroutine(DoCloudLightning(GetRandomCloud()));
    }

    ObjectSequence GetRandomCloud()
    {
        if (!_lightningCloudRandom.randomRule.hasNumbersLeft())
        {
            _lightningCloudRandom.randomRule.Reset();
        }

        return _clouds[_lightningCloudRandom.getRandom()];
    }

    void OnKidClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && _canClick)
        {
            Kid k = target.GetComponent<Kid>();

            if(_selectedTarget != null)
            {
                // Clicks on the kid that already scored this cycle are ignored.
                if (_selectedTarget == target) return;
            }

            if (k._isUmbrellaOpened)
            {
                k.CloseUmbrella();
            }
            else
            {
                k.OpenUmbrella();
            }

            // Only opening the struck kid's umbrella counts; closing it again does not.
            if (k._isUmbrellaOpened && k._kidID == _lightningCloudRandom.randomRule.getLastBlock())
            {
                if (!_lightningActive)
                {
                    _goodFXSoundclip.Play();
                    Debug.Log("GOOD!");

                    _selectedTarget = target;
                    ShowRain(_rainTransformImpact);

                    Instantiate(_starsFX, target.transform.position, transform.rotation).ParticleSystemDone += EffectDone;
                }
            }
        }
    }

    void TakeLife(GameObject target)
    {
        // The no-impact rain is shown at the cloud's x whether or not a life is lost.
        ShowRain(_rainTransformNoImpact);

        if (_lastTarget != null)
        {
            if (_lastTarget == target) return;
        }

        if (_lifeHud.decreaseLifes() <= 0)
        {
            _canClick = false;
            Debug.Log("GAME LOST!");
            StopCoroutine(_cloudLightningCoroutine);
            die(GOOD_BAD.BAD);
            return;
        }
        _lastTarget = target;
        _badFXSoundclip.Play();
        Debug.Log("BAD!");
    }

    void ShowRain(Transform rainTransform)
    {
        if (rainTransform != null)
        {
            rainTransform.gameObject.SetActive(true);
            // _cloud is set in DoCloudLightning before clicks or strikes can reach here.
            rainTransform.setX(_cloud.position.x);
        }
    }

    void EffectDone(ParticleSystemEvent target)
    {
        // gameIsDead comes from the base class; stars finishing after a loss change nothing.
        if (!gameIsDead)
        {
            _asked++;
            if (_asked >= _toAsk)
            {
                StopCoroutine(_cloudLightningCoroutine);
                Debug.Log("GAME DONE!");
                die(GOOD_BAD.GOOD);
                return;
            }

            // Freed so the kid can be clicked again in later cycles.
            _selectedTarget = null;
        }
    }

    void Clear()
    {
        if (_spawnedKids != null && _spawnedKids.Count > 0)
        {
            foreach (var kid in _spawnedKids)
            {
                Destroy(kid.gameObject);
            }
        }
    }
}
