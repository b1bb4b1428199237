/*
 * A grid cell that shows one child per PipeElementType and keeps activePipe pointing at the Pipe
 * on the shown child. Because the class runs in edit mode, changing _elementType switches the
 * child on the next Update; Awake reads the current child when play starts.
 */
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Common;
using EduUtils.Visual;
using UnityEngine;


[ExecuteInEditMode]
public class PipeElement : ObjectSequence
{
    public PipeElementType _elementType;
    [ReadOnly]
    public PipeElementType _oldElementType;
    public PipeType _type;
    public bool isConnected;
    public bool _startsFromGoodStation;
    public Transform _end;
    public PipeElement[] connectedNeighbors;

    [SerializeField]
    public Pipe activePipe;

    private void Awake()
    {
        if (Application.isPlaying)
            activePipe = CurrentChild.GetComponent<Pipe>();
    }

    void Update()
    {
        if (_elementType != _oldElementType)
        {
            _oldElementType = _elementType;
            // The enum value is used directly as a child index, so the enum order must match the
            // child order.
            setCurrentChildIndex((int)_elementType);
            activePipe = CurrentChild.GetComponent<Pipe>();
        }
    }
}
