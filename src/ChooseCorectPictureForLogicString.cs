/*
 * Runs a picture-pattern puzzle. Each round spawns a row of pictures that alternate between two
 * randomly chosen images, hides the last one, shows a marker at the gap, and offers three shuffled
 * answer pictures. Two answers come from the row; the third is drawn with those two images passed
 * as blocks. Start registers sounds and a fade screen and runs the first round.
 * OnPictureAnswerClick judges each click against the hidden picture, and EffectDone counts solved
 * rounds. OnFadeDone clears the old round and generates the next; _canClick gates input while
 * pictures animate.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using EduUtils;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.Visual.FadeScreen;
using EduUtils.Sound;

public class ChooseCorectPictureForLogicString : FendeTo_MainGameScript {
  public LifeHUD _lifeHud;
  public AudioClip _goodFXClip;
  public AudioClip _badFXClip;
  public ParticleSystemCleaner _starsFX;
  public Material _grayScaleMaterial;
  /// <summary>
  /// Number of rounds to solve; EffectDone ends the game with a win once _asked reaches it.
  /// </summary>
  public int _toAsk;
  [ReadOnly]
  public int _asked;
  /// <summary>
  /// Row spawn points; GenerateLogicalString picks _p1 or _p2 at random, and each needs at least
  /// two entries because the answers read the first two spawned pictures.
  /// </summary>
  public Transform[] _p1;
  public Transform[] _p2;
  /// <summary>
  /// Each entry gets one answer picture, so there can be at most three, the size of the answer
  /// index array.
  /// </summary>
  public Transform[] _answerPositions;
  public GameObject _missing;

  public ObjectSequence _iris;
  public ObjectSequence _picturePrefab;

  private Randomizer _pictureRandom;

  private List<ObjectSequence> _spawnedPictures;
  private List<ObjectSequence> _spanwedAnswersPictures;

  private Vector3 _missingPicturePosition;
  private bool _canClick;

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

    _pictureRandom = new Randomizer(_picturePrefab.children, false);

    StartCoroutine(GenerateLogicalString());
  }

  /// <summary>
  /// While the screen is covered (VISIBLE) the round is cleared, and once it is uncovered again
  /// (INVISIBLE) a new round is built.
  /// </summary>
  private void OnFadeDone(FadeScreen target, FadeState state) {
    if(state == FadeState.INVISIBLE) {
      StartCoroutine(GenerateLogicalString());
    }
    else if(state == FadeState.VISIBLE) {
      Clear();
    }
  }

  IEnumerator GenerateLogicalString() {
    Clear();

    var _pic1 = _pictureRandom.getRandom(false);
    var _pic2 = _pictureRandom.getRandom(false);
    // Even chance of using _p1 or _p2. This value also sets the wait before the gap marker (4 or 5
    // times 0.25 s); the picture count is the chosen array's length.
    var _pictureToPut = Random.value <= 0.5f ? 4 : 5;
    var _spawnPositions = _pictureToPut == 4 ? _p1 : _p2;
    

    _spawnedPictures = new List<ObjectSequence>();
    _spanwedAnswersPictures = new List<ObjectSequence>();

    // Walks from the last position down, so the picture to hide ends up first in _spawnedPictures;
    // even indexes get _pic1 and odd ones _pic2. With five positions, indexes 4,3,2,1,0 get
    // pic1,pic2,pic1,pic2,pic1, and the hidden index 4 makes _pic1 the right answer.
    for (int i = _spawnPositions.Length - 1; i >= 0; i--) {
      var _picture = Instantiate(_picturePrefab, _spawnPositions[i].position, transform.rotation);
      
      _picture.setCurrentChildIndex(i % 2 == 0 ? _pic1 : _pic2);

      //Spawn Animation
      _picture.transform.DOScale(1, 0.5f).SetEase(Ease.OutExpo).From(0).SetDelay((i + 1) * 0.25f);

      _spawnedPictures.Add(_picture);
    }

    _missingPicturePosition = _spawnPositions[_spawnPositions.Length - 1].position;
    _spawnedPictures.First().gameObject.SetActive(false);

    yield return new WaitForSeconds(_pictureToPut * 0.25f);

    //_missing Animation
    yield return _missing.transform.DOScale(1, 0.5f)
      .SetEase(Ease.OutExpo)
      .From(0)
      .SetDelay(0.5f)
      .WaitForCompletion();

    var _answerRandom = new Randomizer(_picturePrefab.children, false);
    _answerRandom.randomRule.addBlock(_spawnedPictures[0].CurrentChildIndex);
    _answerRandom.randomRule.addBlock(_spawnedPictures[1].CurrentChildIndex);

    var _answersIndexes = new int[] {
      _spawnedPictures[0].CurrentChildIndex,
      _spawnedPictures[1].CurrentChildIndex,
      _answerRandom.getRandom()
    };

    //Randomize list
    _answersIndexes = _answersIndexes.OrderBy(x => Random.value).ToArray();

    var _index = 0;
    // The query is lazy, so each answer picture is instantiated only as the foreach below
    // enumerates it.
    var _spawnPictures = _answerPositions
      .Select(p => new { picture = Instantiate(_picturePrefab, p.position, transform.rotation), position = p })
      .Select(a => a.picture);

    foreach (var _picture in _spawnPictures) {
      _picture.setCurrentChildIndex(_answersIndexes[_index]);

      _picture.transform.DOScale(1, 0.5f).SetEase(Ease.OutExpo).From(0).SetDelay((_index + 1) * 0.25f);

      _spanwedAnswersPictures.Add(_picture);

      // The handler sits on the currently shown child, so clicks report that child and the
      // sequence is reached through its root.
      _picture.CurrentChild.AddComponent<MouseEventSystem>().MouseEvent += OnPictureAnswerClick;

      ++_index;
    }

    // Clicks stay off until the staggered grow-in of the answers has passed.
    yield return new WaitForSeconds(_answerPositions.Length * 0.25f);

    _canClick = true;
  }

  /// <summary>
  /// Destroys both picture sets of the previous round, skipping entries already destroyed, and
  /// zeroes the marker's scale so it can grow in again.
  /// </summary>
  void Clear() {
    if (_spanwedAnswersPictures != null && _spanwedAnswersPictures.Count > 0) {
      foreach (var _spawnPicture in _spanwedAnswersPictures) {
        if (_spawnPicture != null) {
          Destroy(_spawnPicture.gameObject);
        }
      }
    }

    if (_spawnedPictures != null && _spawnedPictures.Count > 0) {
      foreach (var _spawnedPicture in _spawnedPictures) {
        if(_spawnedPicture != null) {
          Destroy(_spawnedPicture.gameObject);
        }
      }
    }

    _missing.transform.localScale = Vector3.zero;
  }

  void OnPictureAnswerClick(GameObject target, MouseEventType type) {
    if (type == MouseEventType.MouseUpAsButton && _canClick) {
      // Compares the clicked answer's image index with the hidden first picture of the row.
      if (_spawnedPictures.First().CurrentChildIndex == target.transform.root.GetComponent<ObjectSequence>().CurrentChildIndex) {
        _canClick = false;
        Debug.Log("GOOD!");

        var _clickedPictureSequence = target.transform.root;
        _missing.transform.DOScale(0, 0.5f);
        _goodFXSoundclip.Play();

        var _clickedPicture = target.GetComponent<SpriteRenderer>();
        // A higher sorting order draws the moving answer above the row while it slides into the
        // gap.
        _clickedPicture.sortingOrder += 2;
        _clickedPictureSequence.transform.DOMove(_missingPicturePosition, 1f)
          .SetEase(Ease.Linear).OnComplete(() => {
          Instantiate(_starsFX, Vector3.zero, transform.rotation).ParticleSystemDone += EffectDone;
        });
      }
      else {
        Debug.Log("BAD!");
        if(_lifeHud.decreaseLifes() <= 0) {
          _canClick = false;
          Debug.Log("GAME LOST!");
          die(GOOD_BAD.BAD);
          return;
        }

        var _clickedPicture = target.GetComponent<SpriteRenderer>();
        _clickedPicture.material = _grayScaleMaterial;
        target.transform.DOScale(0.75f, 0.5f);
        target.transform.DORotate(new Vector3(0, 0, Random.value <= 0.50f ? 10f : -10f), 0.5f);

        _badFXSoundclip.Play();

        // Unsubscribing makes a second click on the grayed answer do nothing, so it cannot cost
        // another life.
        target.gameObject.GetComponent<MouseEventSystem>().MouseEvent -= OnPictureAnswerClick;
      }
    }
  }

  /// <summary>
  /// Called once per correct answer; below the target count it starts a fade whose events clear
  /// this round and build the next.
  /// </summary>
  void EffectDone(ParticleSystemEvent target) {
    _asked++;

    if(_asked >= _toAsk) {
      Debug.Log("GAME DONE!");
      die(GOOD_BAD.GOOD);
    }
    else {
      _fsScreen.FadeInOut(0.7f, 0.5f);
    }
  }
}
