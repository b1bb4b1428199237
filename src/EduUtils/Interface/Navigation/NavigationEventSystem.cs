using EduUtils.Interface.Events;

namespace EduUtils.Interface.Navigation
{
    /// <summary>
    /// Turns navigation events into scene loads.
    /// </summary>
    public class NavigationEventSystem
    {
        private static NavigationEventSystem _instance;

        public static NavigationEventSystem getInstance()
        {
            if (_instance == null)
            {
                _instance = new NavigationEventSystem();
            }
            return _instance;
        }

        /// <summary>
        /// Starting a movie loads the VideoPlayer scene, which plays MovieConfig.current.
        /// </summary>
        public void dispatchNavivigationStartEvent(NavigationEventParams p)
        {
            if (p.eventType == NavigationEventParams.EventType.START && p.targetType == NavigationEventParams.NavigationTargetType.MOVIE)
            {
                Navigator.getInstance().LoadLevel("VideoPlayer");
            }
        }
    }
}
