/*
 * Each member is an EnumMember, so it crosses the pipe by name.
 */
using System.Runtime.Serialization;

namespace GARRALIN.DataInsight.Database.Edx.Contracts
{
    [DataContract]
    public enum MnemonicPreference
    {
        [EnumMember]
        DRI,

        [EnumMember]
        WEFA
    }
}
