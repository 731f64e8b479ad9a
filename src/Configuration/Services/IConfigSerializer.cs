/*
 * Turns config file text into a settings object of type T.
 */
namespace GARRALIN.DataInsight.Database.Edx.Configuration.Services
{
    public interface IConfigSerializer<T>
    {
        T Deserialize(string text);
    }
}
