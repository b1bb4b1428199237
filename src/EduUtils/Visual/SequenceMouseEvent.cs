using EduUtils.Events;

namespace EduUtils.Visual
{
    /// <summary>
    /// Mouse events whose target is the ObjectSequence on the object.
    /// </summary>
    public class SequenceMouseEvent : GenericMouseEvent<ObjectSequence>
    {
    }
}
