/*
 * Reads and writes the server-side mnemonic preference for the configured application, translating
 * between the Contracts and Magellan enums. Both calls send the stored login, password and
 * configured application name. Each returns the server's exception information to the caller.
 */
using EViewsEdx;
using GARRALIN.DataInsight.Database.Edx.Configuration;
using GARRALIN.DataInsight.Database.Edx.Contracts;
using GARRALIN.DataInsight.Database.Edx.Magellan;

namespace GARRALIN.DataInsight.Database.Edx
{
	public class MagellanContextAccessor : IMagellanContextAccessor
	{
		private readonly Service _ws;
		private readonly ICredentials _credentials;
		private readonly IConfigProvider _configProvider;

		public MagellanContextAccessor(Service ws, ICredentials credentials, IConfigProvider configProvider)
		{
			_ws = ws;
			_credentials = credentials;
			_configProvider = configProvider;
		}

		public ExceptionInformation SetMnemonicPreference(Contracts.MnemonicPreference mnemonicPreference)
		{
			Magellan.MnemonicPreference? mp = null;
			// Only DRI and WEFA have a mapping; any other value sends a null preference to the
			// server.
			switch (mnemonicPreference)
			{
				case Contracts.MnemonicPreference.DRI:
					mp = Magellan.MnemonicPreference.DRIMnemonic;
					break;
				case Contracts.MnemonicPreference.WEFA:
					mp = Magellan.MnemonicPreference.WEFAMnemonic;
					break;
			}

			return _ws.SetContext(_credentials.Login, _credentials.Password, _configProvider.EnvironmentConfig.ApplicationName, null, mp);
		}

		public ExceptionInformation GetMnemonicPreference(out Contracts.MnemonicPreference? mnemonicPreference)
		{
			ExceptionInformation exceptionInformation;
			Magellan.MnemonicPreference? mp;
			_ws.GetContext(_credentials.Login, _credentials.Password, 
				_configProvider.EnvironmentConfig.ApplicationName, out mp, out exceptionInformation);

			// Starts as null, so an absent server value, or one outside the two mapped values,
			// yields null.
			mnemonicPreference = null;
			if (mp.HasValue)
			{
				switch (mp.Value)
				{
					case Magellan.MnemonicPreference.DRIMnemonic:
						mnemonicPreference = Contracts.MnemonicPreference.DRI;
						break;
					case Magellan.MnemonicPreference.WEFAMnemonic:
						mnemonicPreference = Contracts.MnemonicPreference.WEFA;
						break;
				}
			}

			return exceptionInformation;
		}
	}
}
