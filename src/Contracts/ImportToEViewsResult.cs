/*
 * Reply to LoadSeries; it carries only an exception, with no data.
 */
using System;
using System.Runtime.Serialization;

namespace GARRALIN.DataInsight.Database.Edx.Contracts
{
    [DataContract]
    public class ImportToEViewsResult
    {
        [DataMember]
        public Exception Exception { get; set; }
    }
}
