/*
 * Reads the whole text of a config file, given its bare name.
 */
namespace GARRALIN.DataInsight.Database.Edx.Configuration.Services
{
    public interface IConfigFileAccess
    {
        string ReadAllText(string fileName);
    }
}
