/*
 * Sets up one pipe puzzle: each grid element gets a click handler and a random starting rotation.
 * Each click turns a piece a quarter turn and has the target point recheck the path. Check and
 * completion results from the target point are passed on through this level's events, and the
 * check also carries the target's ObjectSequence.
 */
using DG.Tweening;
using EduUtils;
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static EduUtils.Events.EventSource;

public class PipeLevel : MonoBehaviour {
    public PipeGamePoint _goodTarget;
    public PipeElementGrid _atachedGrid;

    public float bubuMoveSpeed = 5.4f;
    /// <summary>
    /// Gates PipeClick; while it is false, clicks neither rotate pieces nor trigger a path check.
    /// </summary>
    public bool canClick=true;

    public event UnityAction<bool, Vector3[], ObjectSequence> OnPathCheck;
    public event UnityAction OnPipeClick;
    public event UnityAction OnLevelCompleteAction;

    // Awake, so the grid is scrambled and OnCheck heard before the target point's Start checks it.
    private void Awake() {
        foreach (var target in _atachedGrid) {
            target.gameObject.AddComponent<PipeElementEvent>().MouseEvent += PipeClick;
            // With int arguments, Random.Range(0, 4) gives 0 to 3, so each piece starts turned by
            // 0, 90, 180 or 270 degrees.
            target.transform.set2DRotation(target.transform.get2DRotation() + 90 * Random.Range(0, 4));
        }
        _goodTarget.OnCheck += OnCheck;
        _goodTarget.OnComplete += OnLevelComplete;
    }

    private void OnLevelComplete() {
        OnLevelCompleteAction?.Invoke();
    }

    private void OnCheck(bool goodPath, Vector3[] positions) {
        OnPathCheck?.Invoke(goodPath, positions, _goodTarget.GetComponent<ObjectSequence>());
    }

    private void PipeClick(PipeElement target, MouseEventType type) {
        if (type == MouseEventType.MouseDown) {
            if (canClick) {
                target.transform.set2DRotation(target.transform.get2DRotation() + 90);
                _goodTarget.CheckPath();
                OnPipeClick?.Invoke();
            }
        }
    }
}
