/*
 * An immutable pair of event kind and target kind. NavigationEventSystem loads the VideoPlayer
 * scene only for START with MOVIE, and each enum holds just that value.
 */
namespace EduUtils.Interface.Events
{
    public class NavigationEventParams
    {
        public enum EventType
        {
            START
        }

        public enum NavigationTargetType
        {
            MOVIE
        }

        public readonly EventType eventType;
        public readonly NavigationTargetType targetType;

        public NavigationEventParams(EventType eventType, NavigationTargetType targetType)
        {
            this.eventType = eventType;
            this.targetType = targetType;
        }
    }
}
