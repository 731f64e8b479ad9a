namespace GARRALIN.DataInsight.Database.Edx.Configuration
{
    /// <summary>
    /// The user's profile: it names the environment whose configuration is loaded.
    /// </summary>
    public class ProfileConfig
    {
        public string Environment { get; set; }
    }
}
