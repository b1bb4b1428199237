namespace EduUtils.Events
{
    /// <summary>
    /// A release over the object gives MouseUpAsButton and then CLICK.
    /// </summary>
    public enum MouseEventType
    {
        CLICK,
        MouseDown,
        MouseUpAsButton,
        ENTER,
        EXIT
    }
}
