namespace EduUtils.Events
{
    /// <summary>
    /// Holds no members yet; PipeLevel imports it with using static.
    /// </summary>
    public static class EventSource
    {
    }
}
