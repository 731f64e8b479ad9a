/*
 * Fetches series through the server's Refresh call and turns each result status into attributes,
 * value vectors or database error codes. GetOneSeries raises a COMException for any non-OK status.
 * The batch methods instead put an ErrorWrapper in that series' attribute slot and carry on. Every
 * path goes through GetSeriesFromService, which passes server error information and SOAP faults to
 * the error handler first. The silently flag then decides how a failed fetch is reported.
 */
using System;
using System.Runtime.InteropServices;
using System.Web.Services.Protocols;
using EViewsEdx;
using GARRALIN.DataInsight.Database.Edx.Contracts;
using GARRALIN.DataInsight.Database.Edx.Magellan;
using GARRALIN.DataInsight.Database.Edx.Translators;

namespace GARRALIN.DataInsight.Database.Edx
{
	public class MagellanObjectReader : IMagellanObjectReader
	{
		private readonly Service _service;
		private readonly ISettings _settings;
		private readonly ICredentials _credentials;
		private readonly IErrorHandler _errorHandler;
		private readonly IIdentityTranslator _identityTranslator;
		private readonly IAttributeTranslator _attributeTranslator;

		public MagellanObjectReader(Service service, ISettings settings, ICredentials credentials, IErrorHandler errorHandler, 
			IIdentityTranslator identityTranslator, IAttributeTranslator attributeTranslator)
		{
			_service = service;
			_settings = settings;
			_credentials = credentials;
			_errorHandler = errorHandler;
			_identityTranslator = identityTranslator;
			_attributeTranslator = attributeTranslator;
		}

		public bool GetOneSeries(IgiSeriesIdForRefresh seriesId, DateTime? startDate, DateTime? endDate,
			out object attr, out object vals, out object ids, bool readValues)
		{
			attr = null;
			vals = null;
			ids = null;

			IgiRefreshResult[] seriesQuery;
			try
			{
				// Any exception from the fetch, including those the error handler raises, goes to
				// the refresh-error handler in silent mode; false is returned only if that handler
				// returns.
				seriesQuery = GetSeriesFromService(new[] {seriesId}, startDate, endDate, readValues);
			}
			catch (Exception ex)
			{
				_errorHandler.HandleMagellanSeriesRefreshError(ex, true);
				return false;
			}

			// A null or empty result leaves all three outputs null and still reports success.
			if (seriesQuery == null || seriesQuery.Length == 0)
			{
				return true;
			}

			var item = seriesQuery[0];
			if (item.Status == SeriesStatus.Ok)
			{
				// Values are copied only when requested, and ids are never filled by this method.
				attr = _attributeTranslator.ToEViews(item.Series, item.SyncTime, startDate, endDate);
				if (readValues)
				{
					vals = item.Observations.Vector;
				}
			}
			else
			{
				if (item.Status == SeriesStatus.UpToDate)
				{
					throw new COMException(string.Empty, (int)EViewsDbError.ObsUpToDate);
				}

				// These four statuses are all reported as an unknown object, with the id
				// translated back to the caller's form as the message.
				if (item.Status == SeriesStatus.NotExists ||
				    item.Status == SeriesStatus.InvalidMnemonic ||
				    item.Status == SeriesStatus.InvalidSeriesType ||
				    item.Status == SeriesStatus.InvalidBank)
				{
					string seriesIdString = _identityTranslator.ToEViews(seriesId, false);
					throw new COMException(seriesIdString, (int)EViewsDbError.UnknownObj);
				}

				if (item.Status == SeriesStatus.Ambiguous)
				{
					throw new COMException(string.Empty, (int)EViewsDbError.AmbiguousAltId);
				}

				if (item.Status == SeriesStatus.Unsubscribed)
				{
					throw new COMException(string.Empty, (int)EViewsDbError.UnSubscribeToSeries);
				}
				else
				{
					throw new COMException(string.Empty, (int) EViewsDbError.Internal);
				}
			}

			return true;
		}

		public bool GetManySeries(IgiSeriesIdForRefresh[] seriesIds, DateTime? startDate, DateTime? endDate, 
			out object[] attr, out object[] vals, out object[] ids, bool readValues)
		{
			return GetManySeries(seriesIds, startDate, endDate, out attr, out vals, out ids, readValues, true);
		}

		public bool GetImportedSeries(IgiSeriesIdForRefresh[] seriesIds, DateTime? startDate, DateTime? endDate,
			out object[] attr, out object[] vals, out object[] ids, bool readValues)
		{
			// Same batch read but with silently false, so a fetch failure takes the non-silent
			// branch of the refresh-error handler.
			return GetManySeries(seriesIds, startDate, endDate, out attr, out vals, out ids, readValues, false);
		}

		protected bool GetManySeries(IgiSeriesIdForRefresh[] seriesIds, DateTime? startDate, DateTime? endDate,
			out object[] attr, out object[] vals, out object[] ids, bool readValues, bool silently)
		{
			attr = null;
			vals = null;
			ids = null;

			IgiRefreshResult[] seriesQuery;
			try
			{
				seriesQuery = GetSeriesFromService(seriesIds, startDate, endDate, readValues);
			}
			catch (Exception ex)
			{
				_errorHandler.HandleMagellanSeriesRefreshError(ex, silently);
				return false;
			}

			// The output arrays run parallel to the server results. Results Ok, UpToDate,
			// Ambiguous give attributes [translated, ObsUpToDate wrapper, AmbiguousAltId wrapper],
			// values only in the first slot when readValues is set, and null in every id slot.
			object[] attrResults = new object[seriesQuery.Length];
			object[] valsResults = new object[seriesQuery.Length];
			object[] idsResults = new object[seriesQuery.Length];

			for (int itemIndex = 0; itemIndex < seriesQuery.Length; itemIndex++)
			{
				var item = seriesQuery[itemIndex];
				if (item.Status == SeriesStatus.Ok)
				{
					attrResults[itemIndex] = _attributeTranslator.ToEViews(item.Series, item.SyncTime, startDate, endDate);
					if (readValues)
					{
						valsResults[itemIndex] = item.Observations.Vector;
					}
				}
				else if (item.Status == SeriesStatus.UpToDate)
				{
					// ErrorWrapper marshals to COM as an error code value, so each failed series
					// is reported in place without aborting the batch.
					attrResults[itemIndex] = new ErrorWrapper(EViewsDbError.ObsUpToDate);
				}
				else if (item.Status == SeriesStatus.NotExists ||
						item.Status == SeriesStatus.InvalidMnemonic ||
						item.Status == SeriesStatus.InvalidSeriesType ||
						item.Status == SeriesStatus.InvalidBank)
				{
					attrResults[itemIndex] = new ErrorWrapper(EViewsDbError.UnknownObj);
				}
				else if (item.Status == SeriesStatus.Ambiguous)
				{
					attrResults[itemIndex] = new ErrorWrapper(EViewsDbError.AmbiguousAltId);
				}
				else if (item.Status == SeriesStatus.Unsubscribed)
				{
					attrResults[itemIndex] = new ErrorWrapper(EViewsDbError.UnSubscribeToSeries);
				}

				else
				{
					attrResults[itemIndex] = new ErrorWrapper(EViewsDbError.Internal);
				}
			}

			attr = attrResults;
			vals = valsResults;
			ids = idsResults;

			return true;
		}

		private IgiRefreshResult[] GetSeriesFromService(IgiSeriesIdForRefresh[] seriesIds, DateTime? startDate, DateTime? endDate, bool readValues)
		{
			IgiRefreshResult[] result = null;

			try
			{
				ExceptionInformation information;
				result = _service.Refresh(_credentials.Login, _credentials.Password, _settings.Application,
					seriesIds, !readValues, startDate, endDate, out information);

				// Server error information is checked before the result is used; with
				// ErrorHandler, null information passes and any message throws.
				_errorHandler.HandleMagellanErrorInformation(information);
			}
			catch (SoapException ex)
			{
				// A SOAP fault the handler does not recognise as a login error is rethrown
				// unchanged.
				if (!_errorHandler.HandleLoginExceptions(ex))
				{
					throw;
				}
			}

			return result;
		}
	}
}
