/*
 * Runs the pipe puzzle as a series of level prefabs, creating each in turn and letting its path,
 * click and completion events drive sounds, lives and the bubu sequence. A good path closes all
 * clicks and moves bubu along the returned positions. When that move ends, EffectDone advances the
 * level index and either ends the game or starts a fade. The fade's CROSSED state swaps in the
 * next level, and its INVISIBLE state reopens clicking. A bad path costs a life and shows bubu's
 * child 1 for one second.
 */
using DG.Tweening;
using EduUtils;
using EduUtils.Events;
using EduUtils.General;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Visual.FadeScreen;
using UnityEngine;

public class PipeGameMain : FendeTo_MainGameScript
{
    public ParticleSystemCleaner _starsEffect;
    public LifeHUD _lifeHud;
    public AudioClip _clickFXClip;
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;
    public PipeLevel[] _pipeLevels;

    private PipeLevel _pipeLevel;
    /// <summary>
    /// Index into _pipeLevels of the level on screen; ShowLevel reads it, so EffectDone must raise
    /// it before the fade reaches CROSSED.
    /// </summary>
    public int _currentLevelIndex;
    private SoundClip _goodFXSoundclip;
    private SoundClip _badFXSoundclip;
    private SoundClip _clickFXSoundclip;
    private FadeScreen _fsScreen;

    private ObjectSequence _bubu;

    private bool canClick = true;

    void Start()
    {
        SoundManager.reset();
        _goodFXSoundclip = SoundManager.getInstance().addSound(_goodFXClip, "SFX");
        _badFXSoundclip = SoundManager.getInstance().addSound(_badFXClip, "SFX");
        _clickFXSoundclip = SoundManager.getInstance().addSound(_clickFXClip, "SFX");
        _fsScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "foreground9");
        _fsScreen.FadeEvent += OnFade;

        ShowLevel();
    }


    /// <summary>
    /// CROSSED is treated as the moment to swap levels, and INVISIBLE as the end of the fade, when
    /// clicking reopens.
    /// </summary>
    private void OnFade(FadeScreen target, FadeState state)
    {
        
        if (state == FadeState.INVISIBLE)
        {
            canClick = true;
        }
        else if (state == FadeState.CROSSED)
        {
            ShowLevel();
        }
    }


    private void ShowLevel()
    {
        // The old level is destroyed before the next is created, so only one level instance exists
        // at a time.
        if (_pipeLevel != null)
        {
            Destroy(_pipeLevel.gameObject);            
        }

        _pipeLevel = Instantiate(_pipeLevels[_currentLevelIndex]);
        _pipeLevel.gameObject.SetActive(true);
        _pipeLevel.OnPathCheck += OnPathCheck;
        _pipeLevel.OnPipeClick += OnPipeClick;
        _pipeLevel.OnLevelCompleteAction += LevelComplete;

    }

    private void LevelComplete()
    {
        _goodFXSoundclip.Play();
        Debug.Log("Good!");
        Instantiate(_starsEffect, Vector3.zero, transform.rotation);
    }

    private void OnPipeClick()
    {
        SoundManager.getInstance().CleanUp();
        _clickFXSoundclip.Play();
    }

    private void OnPathCheck(bool goodPath, Vector3[] positions, ObjectSequence bubu)
    {

        // Results are ignored from a good path until the fade after it becomes INVISIBLE.
        if (!canClick)
            return;

        SoundManager.getInstance().CleanUp();

        _bubu = bubu;
        if (goodPath)
        {
            canClick = false;
            _pipeLevel.canClick = false;
            _goodFXSoundclip.Play();
            Debug.Log("Good!");
            // Cancels a pending ResetBubu so the child chosen here is not switched back a moment
            // later.
            CancelInvoke("ResetBubu");
            // Child 2 is shown during a good path, child 1 after a wrong one and child 0
            // otherwise.
            bubu.setCurrentChildIndex(2);
            // The tween spans the whole path in bubuMoveSpeed seconds and calls EffectDone with
            // null when it ends.
            bubu.transform.DOPath(positions, _pipeLevel.bubuMoveSpeed).SetEase(Ease.Linear).OnComplete(()=>EffectDone(null));
            Instantiate(_starsEffect, Vector3.zero, transform.rotation);
            
        }
        else
        {
            // A wrong route costs a life; at zero, both click gates close before die(GOOD_BAD.BAD).
            if (_lifeHud.decreaseLifes() <= 0)
            {
                _pipeLevel.canClick = false;
                canClick = false;
                die(GOOD_BAD.BAD);
            }
            CancelInvoke("ResetBubu");
            bubu.setCurrentChildIndex(1);
            // The sad face returns to normal after a second.
            Invoke("ResetBubu", 1f);
            Debug.Log("Bad1");
            _badFXSoundclip.Play();
        }
    }

    private void ResetBubu()
    {
        _bubu.setCurrentChildIndex(0);
    }

    /// <summary>
    /// DOComplete snaps any tween still running on bubu to its end before the level index moves on.
    /// </summary>
    private void EffectDone(ParticleSystemEvent target)
    {

        //move to end

        _bubu.transform.DOComplete();
        // With three levels, finishing index 2 raises it to 3, which equals the length, so the
        // game ends instead of fading.
        _currentLevelIndex++;

        if (_currentLevelIndex>=_pipeLevels.Length)
        {
            Debug.Log("END GAME GOOD!");
            die(GOOD_BAD.GOOD);
            return;
        }

        _fsScreen.FadeInOut(0.7f, 0.5f);

    }
}
