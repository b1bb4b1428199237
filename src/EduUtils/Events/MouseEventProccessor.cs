namespace EduUtils.Events
{
    /// <summary>
    /// Shared mouse settings: ENTER and EXIT are raised only while captureMouseMouveEvents is on.
    /// </summary>
    public class MouseEventProccessor
    {
        private static MouseEventProccessor _instance;

        public bool captureMouseMouveEvents;

        public static MouseEventProccessor Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MouseEventProccessor();
                }
                return _instance;
            }
        }
    }
}
