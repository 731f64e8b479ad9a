using System;
using System.Collections.Generic;
using GARRALIN.DataInsight.Database.Edx.Contracts;

namespace GARRALIN.DataInsight.Database.Edx.Configuration.Services
{
    /// <summary>
    /// Reads one configuration file. A file that is missing or can't be read adds an error and
    /// gives null.
    /// </summary>
    public abstract class ConfigBuilder<T> where T : class
    {
        private readonly IConfigFileAccess _fileAccess;
        private readonly IConfigSerializer<T> _serializer;

        protected ConfigBuilder(IConfigFileAccess fileAccess, IConfigSerializer<T> serializer)
        {
            _fileAccess = fileAccess;
            _serializer = serializer;
        }

        protected T Read(string fileName, IList<IConfigIssue> issues)
        {
            try
            {
                return _serializer.Deserialize(_fileAccess.ReadAllText(fileName));
            }
            catch (Exception ex)
            {
                issues.Add(new ConfigIssue(ConfigIssueRank.Error, "Cannot read " + fileName + ": " + ex.Message));
                return null;
            }
        }

        /// <summary>
        /// Adds an error for a blank value and tells whether it was blank.
        /// </summary>
        protected static bool ErrorIfBlank(string value, string name, string fileName, IList<IConfigIssue> issues)
        {
            if (value.IsNotBlank()) return false;
            issues.Add(new ConfigIssue(ConfigIssueRank.Error, name + " is blank in " + fileName));
            return true;
        }
    }
}
