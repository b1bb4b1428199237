namespace EduUtils.Interface.Navigation
{
    /// <summary>
    /// What the VideoPlayer scene plays next: the movie, the scene that follows it and the scene
    /// it came from. The flags are kept as given.
    /// </summary>
    public class MovieConfig
    {
        public enum MovieType
        {
            NORMAL
        }

        public static MovieConfig current;

        public string movie;
        public string nextScene;
        public string fromScene;
        public bool flag1, flag2, flag3, flag4, flag5;
        public MovieType type;
        public bool flag6;

        public static MovieConfig Create(string movie, string nextScene, string fromScene, bool flag1, bool flag2, bool flag3, bool flag4, bool flag5, MovieType type, bool flag6)
        {
            current = new MovieConfig
            {
                movie = movie, nextScene = nextScene, fromScene = fromScene,
                flag1 = flag1, flag2 = flag2, flag3 = flag3, flag4 = flag4, flag5 = flag5,
                type = type, flag6 = flag6
            };
            return current;
        }
    }
}
