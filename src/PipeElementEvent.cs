/*
 * Mouse event type specialised to carry a PipeElement as its target.
 */
using EduUtils.Events;
using UnityEngine;
using UnityEngine.Events;

public class PipeElementEvent : GenericMouseEvent<PipeElement>
{

}
