/*
 * Runs a farm-or-forest sorting quiz: each question spawns a bubble showing one animal, and the
 * player taps the farm or forest area where it belongs. Start builds the randomizers, wires both
 * areas to OnAreaClick and calls PutQ for the first bubble. A correct tap flies a copy of the
 * animal to a random spot in the chosen area and spawns stars. When the stars finish, EffectDone
 * counts the answer and either ends the game or calls PutQ again. Wrong taps cost lives through
 * the LifeHUD until none are left.
 */
using DG.Tweening;
using EduUtils;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class AnimalsSortGame : FendeTo_MainGameScript {
    public LifeHUD _lifeHud;
    public AudioClip _goodFXClip;
    public AudioClip _badFXClip;
    public ParticleSystemCleaner _starsFX;
    public GameObject _forest;
    public GameObject _farm;
    public Transform[] _farmPositions;
    public Transform[] _forestPositions;
    /// <summary>
    /// Number of correct answers needed to win; EffectDone compares asked against it.
    /// </summary>
    public int toAsk;

    [ReadOnly]
    public int asked = 0;

    /// <summary>
    /// Cleared on a correct answer or on game over and set again only in PutQ, so taps during the
    /// fly-away animation are ignored.
    /// </summary>
    private bool _canClick = true;

    public ObjectSequence _bubbleAnimalsPrefab; //Farm, Forest
    private Randomizer _animalTypeRandomnes;  //Farm/Forest
    private Randomizer _farmAnimalRandomnes; //All animals FARM
    private Randomizer _forestAnimalRandomnes; //ALL ASNIMALS FOREST FOREST
    private Randomizer _farmPositionRandomnes;
    private Randomizer _forestPositionRandomnes;
    private ObjectSequence _bubble;
    private SoundManager _sManager;
    private SoundClip _goodFXSoundclip;
    private SoundClip _badFXSoundclip;
    /// <summary>
    /// Area already tapped wrongly for the current question; PutQ clears it to null for each new
    /// question.
    /// </summary>
    private GameObject _lastClickedArea;

    private void Start() {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        _goodFXSoundclip = _sManager.addSound(_goodFXClip, "SFX");
        _badFXSoundclip = _sManager.addSound(_badFXClip, "SFX");
        _animalTypeRandomnes = new Randomizer(_bubbleAnimalsPrefab.children);
        // Child 0 of the bubble prefab holds the farm animals and child 1 the forest ones,
        // matching the 0/1 test in OnAreaClick.
        _farmAnimalRandomnes = new Randomizer(_bubbleAnimalsPrefab.GetSavedComponentAt<ObjectSequence>(0).children);
        _forestAnimalRandomnes = new Randomizer(_bubbleAnimalsPrefab.GetSavedComponentAt<ObjectSequence>(1).children);
        _farmPositionRandomnes = new Randomizer(_farmPositions);
        _forestPositionRandomnes = new Randomizer(_forestPositions);

        _forest.AddComponent<MouseEventSystem>().MouseEvent += OnAreaClick;
        _farm.AddComponent<MouseEventSystem>().MouseEvent += OnAreaClick;
        PutQ();
    }

    private void OnAreaClick(GameObject target, MouseEventType type) {
        if (type == MouseEventType.MouseDown) {
            if (_canClick) {
                // The type index drawn in PutQ must be 1 for the forest area and 0 for the farm;
                // e.g. a draw of 1 shows a forest animal, so only a tap on _forest passes.
                if (_animalTypeRandomnes.randomRule.getLastBlock() == (target == _forest ? 1 : 0)) {
                    //GOOD
                    _canClick = false;
                    _goodFXSoundclip.Play();
                    GameObject animal = _bubble.GetSavedComponentAt<ObjectSequence>(_animalTypeRandomnes.randomRule.getLastBlock()).CurrentChild;
                    // A copy is animated instead of the bubble's child, so the bubble can fade and
                    // be destroyed while the animal stays in the area.
                    Transform dupe = Instantiate(animal.transform, animal.transform.position, transform.rotation);
                    // Raised by one for the flight so the copy draws above sprites at its old
                    // order, and lowered again when the move completes.
                    dupe.GetComponent<SpriteRenderer>().sortingOrder += 1;
                    animal.SetActive(false);
                    dupe.parent = (target == _forest ? _forest.transform : _farm.transform);
                    dupe.DOMove((target == _forest ? GetRandomForestPosition() : GetRandomFarmPosition()), 1f).SetEase(Ease.OutExpo).OnComplete(()=> {
                        dupe.GetComponent<SpriteRenderer>().sortingOrder -= 1;
                    });
                    // The copy must carry a SortAnimal component, whose _scale is the size it
                    // grows to over the same second as the move.
                    dupe.DOScale(dupe.GetComponent<SortAnimal>()._scale, 1f);
                    _bubble.GetComponent<SpriteRenderer>().DOFade(0, 1f);
                    // Destroyed 0.1 s after the 1 s fade starts, so the fade can finish first.
                    Destroy(_bubble.gameObject, 1.1f);
                    // The next question waits for the star effect to end, not for the move or
                    // scale tweens.
                    Instantiate(_starsFX, target.transform.position, transform.rotation).ParticleSystemDone += EffectDone;
                    Debug.Log("Good!");
                } else {
                    // With only two areas there is a single wrong one, so repeated wrong taps are
                    // ignored and each question costs at most one life.
                    if (_lastClickedArea == target) { return; }
                    _lastClickedArea = target;
                    // A remaining life count of zero or below ends the game at once and skips the
                    // bad sound.
                    if (_lifeHud.decreaseLifes() <= 0) {
                        _canClick = false;
                        Debug.Log("END GAME BAD. STUPID KID!");
                        die(GOOD_BAD.BAD);
                        return;
                    }
                    _badFXSoundclip.Play();
                    Debug.Log("Bad!");
                }
            }
        }
    }

    private void EffectDone(ParticleSystemEvent target) {
        asked++;
        if (asked >= toAsk) {
            Debug.Log("GOOD GAME!");
            die(GOOD_BAD.GOOD);
            return;
        }
        PutQ();
    }

    private void PutQ() {
        // Refills the farm/forest pool once it is used up, so questions can go on past its size.
        if (!_animalTypeRandomnes.randomRule.hasNumbersLeft()) {
            _animalTypeRandomnes.randomRule.Reset();
        }
        _bubble = Instantiate(_bubbleAnimalsPrefab);
        _bubble.setCurrentChildIndex(_animalTypeRandomnes.getRandom());

        // Picks the animal from the pool that matches the drawn type: 0 uses the farm animals, any
        // other value the forest ones.
        _bubble.CurrentChild.GetComponent<ObjectSequence>().
            setCurrentChildIndex(_animalTypeRandomnes.randomRule.getLastBlock() == 0 ? _farmAnimalRandomnes.getRandom() : _forestAnimalRandomnes.getRandom());
        // Clears the per-question state so the new bubble starts clickable with no wrong area
        // recorded.
        _lastClickedArea = null;
        _canClick = true;
    }

    private Vector3 GetRandomFarmPosition() {
        // Indexes the array with the randomizer's draw; the randomizer was built over this same
        // array in Start.
        return _farmPositions[_farmPositionRandomnes.getRandom()].position;
    }


    private Vector3 GetRandomForestPosition() {
        return _forestPositions[_forestPositionRandomnes.getRandom()].position;
    }
}
