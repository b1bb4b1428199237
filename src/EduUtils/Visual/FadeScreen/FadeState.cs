namespace EduUtils.Visual.FadeScreen
{
    /// <summary>
    /// VISIBLE: fully covering; CROSSED: the hold is over and the fade out starts.
    /// </summary>
    public enum FadeState
    {
        INVISIBLE,
        VISIBLE,
        CROSSED
    }
}
