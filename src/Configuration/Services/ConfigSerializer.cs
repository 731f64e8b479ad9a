/*
 * Builds a new XmlSerializer for T on each call. Malformed XML makes it throw, and the builder
 * reports that as an error.
 */
using System.IO;
using System.Xml.Serialization;

namespace GARRALIN.DataInsight.Database.Edx.Configuration.Services
{
    public class ConfigSerializer<T> : IConfigSerializer<T>
    {
        public T Deserialize(string text)
        {
            using (var reader = new StringReader(text))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
