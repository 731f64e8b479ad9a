/*
 * Exposes a WCF service through which a client pushes time series metadata into the open Db, asks
 * it to show itself, and reads or sets the mnemonic preference held by the context accessor.
 * LoadSeries first turns the incoming DTOs into EViewsTimeSeries objects, filling attributes
 * derived from frequency, conversion, distribution, sources and banks. It then runs
 * Db.SeriesLoaded on the dispatcher thread. Each operation except ShowDatabase catches exceptions
 * and returns them inside its result object instead of throwing them to the caller.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using GARRALIN.DataInsight.Database.Edx.Magellan;
using GARRALIN.DataInsight.Database.Edx.Translators;

namespace GARRALIN.DataInsight.Database.Edx.Contracts
{
    /// <summary>
    /// One instance serves every call, so the three fields are shared by all requests; because the
    /// synchronization context is not used, calls arrive on service threads, which is why Db work
    /// is passed through the Dispatcher.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, UseSynchronizationContext = false)]
    public class ServiceGARRALINDatabaseEdx : IServiceGARRALINDatabaseEdx
    {
        private readonly Db _database;
        private readonly System.Windows.Threading.Dispatcher _dispatcher;
        private readonly IMagellanContextAccessor _contextAccessor;

        public ServiceGARRALINDatabaseEdx(Db database, System.Windows.Threading.Dispatcher dispatcher, IMagellanContextAccessor contextAccessor)
        {
            _database = database;
            _dispatcher = dispatcher;
            _contextAccessor = contextAccessor;
        }

        /// <summary>
        /// Returns the current local time in ticks and touches no other state.
        /// </summary>
        public long Test()
        {
            return DateTime.Now.Ticks;
        }

        public ImportToEViewsResult LoadSeries(IList<EViewsTimeSeriesDTO> series)
        {
            var result = new ImportToEViewsResult();
            try
            {
                // Conversion runs on the calling thread before any dispatch, so a null or empty
                // list throws here and is returned in result.Exception.
                var arrSeries = GetTimeSeriesInformation(series);
                // Invoke runs SeriesLoaded synchronously on the dispatcher thread and hands back
                // its return value; only an Exception is kept, any other value becomes null
                // through the as cast.
                result.Exception = _dispatcher.Invoke(new SeriesLoadedDelegate(_database.SeriesLoaded), arrSeries) as Exception;
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }
            return result;
        }

        public void ShowDatabase()
        {
            try
            {
                // Any exception from Show is discarded, so the caller cannot tell whether the
                // database was shown.
                _dispatcher.Invoke(new ShowDatabaseDelegate(_database.Show));
            }
            catch (Exception)
            {
            }
        }

        public EdxSetContextResult SetMnemonicPreference(MnemonicPreference mnemonicPreference)
        {
            var result = new EdxSetContextResult();
            try
            {
                // A non-null error object reports a failure by message: ErrorMessage is filled
                // while Exception stays null.
                var errInfoCtx = _contextAccessor.SetMnemonicPreference(mnemonicPreference);
                if (errInfoCtx != null) result.ErrorMessage = errInfoCtx.Message;
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }
            return result;
        }

        public EdxGetContextResult GetMnemonicPreference()
        {
            var result = new EdxGetContextResult();
            try
            {
                MnemonicPreference? mnemonicPreference;
                var errInfoCtx = _contextAccessor.GetMnemonicPreference(out mnemonicPreference);
                if (errInfoCtx != null) result.ErrorMessage = errInfoCtx.Message;
                // The out value is copied even when an error object came back, so
                // MnemonicPreference may be null alongside an ErrorMessage.
                result.MnemonicPreference = mnemonicPreference;
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }
            return result;
        }

        /// <summary>
        /// Writes the derived attributes into each DTO's own Attributes dictionary, then copies
        /// only id, attributes and series type into the new objects, with Values left null.
        /// </summary>
        private ITimeSeriesCollection GetTimeSeriesInformation(IList<EViewsTimeSeriesDTO> ts)
        {
            if (ts == null || ts.Count == 0)
                throw new Exception("There is no timeseries to import!");

            var list = new List<EViewsTimeSeries>(ts.Count);
            for (var i = 0; i < ts.Count; i++)
            {
                var eViewsTimeSeriesDto = ts[i];

                // Freq is added only for a non-blank code; an unknown code translates to null and
                // is stored as a null value. Example: "mont" becomes "M".
                if (eViewsTimeSeriesDto.FrequencyCode.IsNotBlank())
                    SetAttributeIfNecessary(eViewsTimeSeriesDto.Attributes, EViewsTimeSeriesAttribute.Freq.ToString(), Translators.FrequencyTranslator.ToEViews(eViewsTimeSeriesDto.FrequencyCode));
          
                // These two keys are filled for every DTO unless already present; for instance
                // DistributionId 7 gives LowFreqCnv "linear".
                SetAttributeIfNecessary(eViewsTimeSeriesDto.Attributes, EViewsTimeSeriesAttribute.HighFreqCnv.ToString(), ConversionTranslator.ToEViewsHiLo(eViewsTimeSeriesDto.ConversionId));
                SetAttributeIfNecessary(eViewsTimeSeriesDto.Attributes, EViewsTimeSeriesAttribute.LowFreqCnv.ToString(), DistributionTranslator.ToEViewsLoHi(eViewsTimeSeriesDto.DistributionId));
                
                // Sources are joined with "; ", so ["A", "B"] becomes "A; B".
                if (eViewsTimeSeriesDto.Sources != null)
                    SetAttributeIfNecessary(eViewsTimeSeriesDto.Attributes, EViewsTimeSeriesAttribute.SourceNotes.ToString(), string.Join("; ", eViewsTimeSeriesDto.Sources));
            
                if (eViewsTimeSeriesDto.SeriesBanks != null)
                    SetAttributeIfNecessary(eViewsTimeSeriesDto.Attributes, EViewsTimeSeriesCustomAttribute.Bank.ToString(), string.Join("; ", eViewsTimeSeriesDto.SeriesBanks));

                var ewTimeSeries = new EViewsTimeSeries
                                   {
                                       ObjectId = eViewsTimeSeriesDto.EViewsId,
                                       Attributes = eViewsTimeSeriesDto.Attributes.ToBiArray(),
                                       Values = null,
                                       SeriesType = eViewsTimeSeriesDto.SeriesType
                                   };
                list.Add(ewTimeSeries);
            }
            return new TimeSeriesCollection(list);
        }

        /// <summary>
        /// Blank keys are skipped and existing keys are never overwritten, so values supplied by
        /// the client win over derived ones; a null value is still stored when the key is absent.
        /// </summary>
        private void SetAttributeIfNecessary(IDictionary<string, object> attributes, string key, object value)
        {
            if (key.IsNotBlank() && !attributes.ContainsKey(key)) 
                attributes[key] = value;
        }
    }
}
