namespace FeatureControl
{
    /// <summary>
    /// Game the profile belongs to. -1 means no game; both ids are stored with the profile.
    /// </summary>
    public class ProfileBase
    {
        public int GameMajorId = -1;
        public int GameMinorId = -1;

        public void SetGameId(int Major, int Minor)
        {
            GameMajorId = Major;
            GameMinorId = Minor;
        }
    }
}
