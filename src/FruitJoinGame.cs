/*
 * Runs a matching game in which whole fruits and fruit halves spawn at shuffled positions and the
 * player joins each whole with its half by clicking both pieces. PutQ builds a round, and
 * OnFruitClick tracks a first and second selection and compares their name prefixes. A match
 * slides one piece onto the other, plays stars and removes the pair. EffectDone, fired by one
 * stars effect per pair, starts a fade once no fruit is left, and OnFadeDone builds the next round
 * while the screen is covered.
 */
using System.Collections.Generic;
using System.Linq;
using EduUtils;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;
using DG.Tweening;
using EduUtils.Visual.FadeScreen;
using EduUtils.Sound;

/// <summary>
/// Whole and half prefabs of one fruit; pieces match when their object names share the part before
/// the first underscore.
/// </summary>
[System.Serializable]
public class FruitDefinition {
  public string fruitName;
  public GameObject _wholeFruit;
  public GameObject _halfFruit;
}

public class FruitJoinGame : FendeTo_MainGameScript {
  public LifeHUD _lifeHud;
  public AudioClip _goodFXClip;
  public AudioClip _badFXClip;
  public ParticleSystemCleaner _starsFX;
  public int _toAsk;
  [ReadOnly]
  public int _asked;
  public Transform[] _wholeFruitPositions;
  public Transform[] _halfFruitPositions;
  public FruitDefinition[] _fruitDefintion;
  
  private List<GameObject> _spawnedFruits = new List<GameObject>();
  private Randomizer _fruitDefinitionRandomnes;
  /// <summary>
  /// Index of the definition blocked by the first-draw rule in PutQ, or -1 until that rule has
  /// fired.
  /// </summary>
  private int _lastBlock = -1;
  private GameObject _firstFruitSelected;
  private GameObject _secondFruitSelected;
  private bool _canClick = true;

  private SoundManager _sManager;
  private SoundClip _goodFXSoundclip;
  private SoundClip _badFXSoundclip;
  private FadeScreen _fsScreen;

  // Start is called before the first frame update
  void Start() {
    SoundManager.reset();
    _sManager = SoundManager.getInstance();

    _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
    _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");

    //FadeScreen
    _fsScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "foreground99");
    _fsScreen.FadeEvent += OnFadeDone;

    _fruitDefinitionRandomnes = new Randomizer(_fruitDefintion, false);

    PutQ();
  }

  private void OnFadeDone(FadeScreen target, FadeState state) {
    if(state == FadeState.VISIBLE) {
      PutQ();
    }
    else if(state == FadeState.INVISIBLE) {
      _canClick = true;
    }
  }

  void PutQ() {
    Clear();
   
    // Shuffling both arrays separately puts the two pieces of a pair at unrelated slots. Pair i
    // still uses entry i of each array, so there must be at least as many half positions as whole
    // ones.
    _halfFruitPositions = _halfFruitPositions.OrderBy(x => Random.value).ToArray();
    _wholeFruitPositions = _wholeFruitPositions.OrderBy(x => Random.value).ToArray();

    // Lifts the block set in an earlier round.
    if (_lastBlock != -1) {
      _fruitDefinitionRandomnes.randomRule.removeBlock(_lastBlock);
    }

    for(var i = 0; i < _wholeFruitPositions.Length; i++) {
      var _fIndex = _fruitDefinitionRandomnes.getRandom();
      //Prevents one type of fruit to spawn from the beggining
      if(_lastBlock == -1) {
        if(_fIndex == 0 || _fIndex == 1) {
          _lastBlock = _fIndex == 0 ? 1 : 0;
          _fruitDefinitionRandomnes.randomRule.addBlock(_lastBlock);
        }
      }

      //Spawn Whole fruit
      var _fDef = _fruitDefintion[_fIndex];
      _spawnedFruits.Add(Instantiate(_fDef._wholeFruit, _wholeFruitPositions[i].position, Quaternion.identity));
      //Spawn Divded Fruit
      _spawnedFruits.Add(Instantiate(_fDef._halfFruit, _halfFruitPositions[i].position, Quaternion.identity));
    }

    //Subscribe to mouse event for all spawned objects
    for (int i = 0; i < _spawnedFruits.Count; i++) {
      _spawnedFruits[i].AddComponent<MouseEventSystem>().MouseEvent += OnFruitClick;
    }
  }

  void OnFruitClick(GameObject target, MouseEventType type) {
    if(type == MouseEventType.MouseUpAsButton && _canClick) {
      //Second click removes focus for fruit
      if(_firstFruitSelected != null && _firstFruitSelected == target) {
        //Remove current 
       _firstFruitSelected = null;
        Focus(target, false);
        return;
      }

      if(_firstFruitSelected == null) {
        _firstFruitSelected = target;
        Focus(target, true);
        return;
      }

     _secondFruitSelected = target;

      Focus(target, true);

      // Clones keep their prefab's name as a prefix, so the text before the first underscore
      // identifies the fruit for either piece.
      var _fruitId = _firstFruitSelected.name.Split('_')[0];
      var _fruitId2 = _secondFruitSelected?.name.Split('_')[0];

      //Match?
      if(_fruitId.Equals(_fruitId2)) {
        Debug.Log("GOOD!");

        // The selection fields are reset below, so the pair is cached for the move, the effects
        // and the cleanup.
        var _firstFruitSelectedCache = _firstFruitSelected;
        var _secondFruitSelectedCache = _secondFruitSelected;

        Focus(_firstFruitSelected, false); //Remove focus 
        Focus(_secondFruitSelected, false); //Remove focus

        _firstFruitSelected = null;
        _secondFruitSelected = null;

        // The piece whose name holds "jumatate" stays put and the other one moves onto it.
        Transform _fruitToMove = _firstFruitSelectedCache.name.Contains("jumatate") ? _secondFruitSelectedCache.transform : _firstFruitSelectedCache.transform;
        Transform _fruitTarget = _fruitToMove == _firstFruitSelectedCache.transform ? _secondFruitSelectedCache.transform : _firstFruitSelectedCache.transform;

        //Moving Animation
        _fruitToMove.DOMove(_fruitTarget.position, 0.5f).SetEase(Ease.Linear);

        _goodFXSoundclip.Play();

        //FX For each fruit
        Instantiate(_starsFX, _firstFruitSelectedCache.transform.position, Quaternion.identity);
        var _starsRight = Instantiate(_starsFX, _secondFruitSelectedCache.transform.position, Quaternion.identity);

        _starsRight.ParticleSystemDone += EffectDone;

        //Despawn logic
        _firstFruitSelectedCache.GetComponent<MouseEventSystem>().MouseEvent -= OnFruitClick;
        _secondFruitSelectedCache.GetComponent<MouseEventSystem>().MouseEvent -= OnFruitClick;
        // Removing the pair right away lets EffectDone see an empty list as soon as the last pair
        // is joined.
        _spawnedFruits.Remove(_firstFruitSelectedCache);
        _spawnedFruits.Remove(_secondFruitSelectedCache);
        // Destruction waits 0.55 s, just past the 0.5 s move, so the moving piece reaches its
        // target first.
        Destroy(_firstFruitSelectedCache, 0.55f);
        Destroy(_secondFruitSelectedCache, 0.55f);
      }
      else {
        // A wrong pair clears both selections and may cost a life; the pieces stay in play.
        Focus(_firstFruitSelected, false);
        Focus(_secondFruitSelected, false);

        _firstFruitSelected = null;
        _secondFruitSelected = null;

        _badFXSoundclip.Play();

        Debug.Log("Bad!");
        if(_lifeHud.decreaseLifes() <= 0) {
          die(GOOD_BAD.BAD);
        }
      }
    }
  }

  void EffectDone(ParticleSystemEvent target) {
    // An empty list means every pair of the round is joined; otherwise clicks are re-enabled and
    // the round goes on.
    if (_spawnedFruits.Count <= 0) {
      _asked++;
      if (_asked >= _toAsk) {
        Debug.Log("END GAME GOOD!");
        die(GOOD_BAD.GOOD);
      }
      else {
        // The fade's VISIBLE event rebuilds via PutQ while the screen is covered, and its
        // INVISIBLE event re-enables clicks.
        _fsScreen.FadeInOut(0.7f, 0.5f);
      }

    } else {
      _canClick = true;
    }
  }

  void Focus(GameObject target, bool on) {
    var _fruitSprite = target.GetComponent<SpriteRenderer>();
    // Killing running tweens first keeps a quick select and deselect from leaving an older fade
    // running against the new one.
    _fruitSprite.DOKill();
    _fruitSprite.DOFade(on ? 0.5f : 1, 0.25f);
  }

  //Clears all instantiated fruits
  void Clear() {
    if (_spawnedFruits != null && _spawnedFruits.Count > 0) {
      foreach (var _spawnedFruit in _spawnedFruits) {
        Destroy(_spawnedFruit.gameObject);
      }
    }
  }
}
