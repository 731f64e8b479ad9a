using System.Collections.Generic;
using System.ServiceModel;

namespace GARRALIN.DataInsight.Database.Edx.Contracts
{
    /// <summary>
    /// What the browsing application calls over the named pipe that Db hosts.
    /// </summary>
    [ServiceContract]
    public interface IServiceGARRALINDatabaseEdx
    {
        [OperationContract]
        long Test();

        [OperationContract]
        ImportToEViewsResult LoadSeries(IList<EViewsTimeSeriesDTO> series);

        [OperationContract]
        void ShowDatabase();

        [OperationContract]
        EdxSetContextResult SetMnemonicPreference(MnemonicPreference mnemonicPreference);

        [OperationContract]
        EdxGetContextResult GetMnemonicPreference();
    }
}
