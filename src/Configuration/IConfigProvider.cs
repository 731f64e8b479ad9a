namespace GARRALIN.DataInsight.Database.Edx.Configuration
{
    public interface IConfigProvider
    {
        /// <summary>
        /// Reads the configuration files and reports what is wrong with them.
        /// </summary>
        void Load();
        CommonConfig CommonConfig { get; }
        EnvironmentConfig EnvironmentConfig { get; }
        ProfileConfig ProfileConfig { get; }
    }
}
