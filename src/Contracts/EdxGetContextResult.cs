/*
 * Reply to GetMnemonicPreference. The preference is nullable, so a reply can carry an error
 * message or an exception with no value.
 */
using System;
using System.Runtime.Serialization;

namespace GARRALIN.DataInsight.Database.Edx.Contracts
{
    [DataContract]
    public class EdxGetContextResult
    {
        [DataMember]
        public string ErrorMessage { get; set; }

        [DataMember]
        public Exception Exception { get; set; }

        [DataMember]
        public MnemonicPreference? MnemonicPreference { get; set; }
    }
}
