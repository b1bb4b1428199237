namespace EduUtils
{
    /// <summary>
    /// The end states passed to die().
    /// </summary>
    public static class GOOD_BAD
    {
        public const int BAD = 0, GOOD = 1;
    }
}
