/*
 * Contract for storing and reading the Magellan mnemonic preference; both calls report failure
 * through returned exception information, and the read may yield null.
 */
using MnemonicPreference = GARRALIN.DataInsight.Database.Edx.Contracts.MnemonicPreference;
using GARRALIN.DataInsight.Database.Edx.Magellan;

namespace GARRALIN.DataInsight.Database.Edx
{
    public interface IMagellanContextAccessor
    {
        ExceptionInformation SetMnemonicPreference(MnemonicPreference mnemonicPreference);
        ExceptionInformation GetMnemonicPreference(out MnemonicPreference? mnemonicPreference);
    }
}
