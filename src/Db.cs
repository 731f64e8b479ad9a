/*
 * Implements the host database interface on top of a named-pipe WCF service. The constructor opens
 * that service, handing this object to ServiceGARRALINDatabaseEdx, and SeriesLoaded stores a
 * search collection that SearchNext then walks. Each series returned by SearchNext is cached by
 * object id. Later ReadObject, ReadObjects and ReadObjectAttributes calls use that cache to fill a
 * blank series type or to skip a server call for attributes. Series data itself comes from the
 * injected object reader, while DbBrowser and the browser opener drive the browser and the
 * external executable.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml;
using System.Web.Services.Protocols;
using DbExt;
using EViewsEdx;
using GARRALIN.DataInsight.Database.Edx.Configuration;
using GARRALIN.DataInsight.Database.Edx.Contracts;
using GARRALIN.DataInsight.Database.Edx.Magellan;
using GARRALIN.DataInsight.Database.Edx.Translators;
using CommonServiceLocator;
using System.Windows.Threading;

namespace GARRALIN.DataInsight.Database.Edx
{
	public class Db : IDatabase
	{
		private const int SW_SHOWNORMAL = 1;
		/// <summary>
		/// Null until the constructor's OpenHostIfNecessary call; Close closes the host but leaves
		/// the reference set.
		/// </summary>
		private ServiceHost _serviceHost;
		private ServiceGARRALINDatabaseEdx _service;
		/// <summary>
		/// Set by SeriesLoaded and cleared by SearchAbort; SearchNext enumerates it, so a
		/// collection must have been stored first.
		/// </summary>
		private ITimeSeriesCollection _lastSearch;
		/// <summary>
		/// Keyed by object id. SearchNext adds or overwrites an entry for every series it returns,
		/// and the read methods only look entries up.
		/// </summary>
		private readonly IDictionary<string, EViewsTimeSeries> _seriesCache;

		private readonly Service _ws;
		private readonly ICredentials _credentials;
		private readonly IErrorHandler _errorHandler;
		private readonly IBrowserOpener _browserOpener;
		private readonly IIdentityTranslator _identityTranslator;
		private readonly IAttributeTranslator _attributeTranslator;
		private readonly IMagellanObjectReader _objectReader;
		private readonly IMagellanContextAccessor _contextAccessor;

		[DllImport("User32.dll")]
		private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

		[DllImport("User32.dll")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);

		public DbBrowser Browser { get; private set; }

		public Db(Service ws, ICredentials credentials, IErrorHandler errorHandler,
			IBrowserOpener browserOpener, IMagellanContextAccessor contextAccessor,
			IIdentityTranslator identityTranslator, IAttributeTranslator attributeTranslator, IMagellanObjectReader objectReader)
		{
			_ws = ws;
			_credentials = credentials;
			_errorHandler = errorHandler;
			_browserOpener = browserOpener;
			_contextAccessor = contextAccessor;
			_identityTranslator = identityTranslator;
			_attributeTranslator = attributeTranslator;
			_objectReader = objectReader;
			_seriesCache = new ConcurrentDictionary<string, EViewsTimeSeries>();
			// Opening the host here makes the Db reachable over the pipe as soon as it is
			// constructed; a failure to open propagates out of the constructor.
			OpenHostIfNecessary();
		}

		public void BeginWrite(string label)
		{
			throw new NotImplementedException();
		}

		public void Close()
		{
			if (_serviceHost != null)
			{
				// Host close errors are swallowed so the close message to the external executable
				// is still sent afterwards.
				try
				{
					_serviceHost.Close();
				}
				catch (Exception)
				{}
			}
			_browserOpener.CloseExeIfNecessary();
		}

		public void CopyObject(string srcObjectId, ref string destObjectId, bool overwrite = false)
		{
			throw new NotImplementedException();
		}

		public void DeleteObject(string objectId)
		{
			throw new NotImplementedException();
		}

		public object DoCommand(string commandId, object args)
		{
			return null;
		}

		public void EndWrite(int reserved)
		{
			throw new NotImplementedException();
		}

		public object GetAttributes()
		{
			throw new NotImplementedException();
		}

		public object GetCommandIds()
		{
			return null;
		}

		public void ListObjectAttributes(ref string attributeList, string delim, ref bool scanForCustom)
		{
			// Each custom name is appended with the delimiter before it, so "a" with "," becomes
			// "a,Banks,Scale,ExplorerLabel"; nothing is added when scanForCustom is false.
			if (scanForCustom)
				attributeList += delim + "Banks" + delim + "Scale" + delim + "ExplorerLabel";
		}

		public void ReadObject(string objectId, string destFreqInfo, out object attr, out object vals, out object ids)
		{
			// The translator builds the server id from the object id and frequency text. The cache
			// merge then fills a blank series type from an earlier search result before the dated
			// read.
			IgiSeriesIdForRefresh seriesId = _identityTranslator.ToIgi(objectId, destFreqInfo);
			CheckAndMergeWithCache(objectId, seriesId);

			DateTime? startDate; DateTime? endDate;
			GetDatePeriod(destFreqInfo, out startDate, out endDate);

			_objectReader.GetOneSeries(seriesId, startDate, endDate, out attr, out vals, out ids, true);
		}

		public void ReadObjectAttributes(string objectId, string destFreqInfo, out object attr)
		{
			object vals, ids;
			IgiSeriesIdForRefresh seriesId = _identityTranslator.ToIgi(objectId, destFreqInfo);
			// A cached search result supplies the attributes directly. Only an uncached id
			// triggers a server call, and that call asks for attributes without values or a date
			// range.
			EViewsTimeSeries seriesFromCache = GetSeriesFromCache(objectId);
			if (seriesFromCache != null)
			{
				attr = seriesFromCache.Attributes;
				vals = seriesFromCache.Values;
				ids = null;
			}
			else
			{
				_objectReader.GetOneSeries(seriesId, null, null, out attr, out vals, out ids, false);
			}
		}

		public void ReadObjects(object objectIds, object destFreqInfo, out object attr, out object vals, out object ids)
		{
			// Both arguments arrive as object and are cast to string arrays. The frequency array
			// is indexed in step with the ids, so it needs at least as many entries.
			var objectIdStrings = (string[])objectIds;
			var freqInfoStrings = (string[])destFreqInfo;
			var seriesIds = new IgiSeriesIdForRefresh[objectIdStrings.Length];
			for (int i = 0; i < objectIdStrings.Length; i++)
			{
				string objectId = objectIdStrings[i];
				IgiSeriesIdForRefresh seriesId = _identityTranslator.ToIgi(objectId, freqInfoStrings[i]);
				CheckAndMergeWithCache(objectId, seriesId);
				seriesIds[i] = seriesId;
			}

			object[] attr1, vals1, ids1;
			// One batch call with no date range; per-series failures come back as error wrappers
			// inside the attribute array rather than as exceptions.
			_objectReader.GetManySeries(seriesIds, null, null, out attr1, out vals1, out ids1, true);
			attr = attr1; vals = vals1; ids = ids1;
		}

		public void RenameObject(string srcObjectId, string destObjectId)
		{
			throw new NotImplementedException();
		}

		public void SearchAbort()
		{
			_lastSearch = null;
		}

		public void SearchByAttributes(string searchExpression, string attrNames)
		{
			throw new NotImplementedException();
		}

		public object SearchByBrowser(object browserArgs, out string attrNames)
		{
			CreateAndPrepareBrowser();
			
			attrNames = "freq,start,end,last_update,description,source";
			return Browser;
		}

		public bool SearchNext(out string objectId, out object attr)
		{
			// Advancing first requires the collection to be positioned before its first item, as a
			// fresh TimeSeriesCollection is; at the end both outputs are null and false is
			// returned.
			if (!_lastSearch.MoveNext())
			{
				objectId = null;
				attr = null;
				return false;
			}

			EViewsTimeSeries currentSeries = _lastSearch.Current;
			objectId = currentSeries.ObjectId;
			attr = currentSeries.Attributes;

			if (_seriesCache != null)
			{
				// This cache entry is what lets later reads by this object id recover the series
				// type and the attributes.
				_seriesCache[objectId] = currentSeries;
			}

			return true;
		}

		public void SetAttributes(object attr)
		{
			throw new NotImplementedException();
		}

		public void WriteObject(ref string objectId, object attr, object vals, object ids, WriteType overwriteMode)
		{
			throw new NotImplementedException();
		}

		public void WriteObjects(out object errors, ref object objectIds, object attr, object vals, object ids, WriteType overwriteMode)
		{
			throw new NotImplementedException();
		}

		private void CreateAndPrepareBrowser()
		{
			Browser = new DbBrowser();
			// Each browser message id maps to a fixed reply string. Activate also relaunches the
			// external executable with the stored credentials and without the inactive flag. Any
			// other id throws.
			Browser.Callback = (id, args) =>
			{
				switch (id)
				{
					case MessageId.ExitBrowser:
						return "Exit";
					case MessageId.AddSelectedRequest:
						return "Add";
					case MessageId.CopyRequest:
						return "Copy";
					case MessageId.DragRequest:
						return "Drag";
					case MessageId.Activate:
						_browserOpener.OpenExeIfNecessary(_credentials, false);
						return "Activate";
					default:
						throw new ArgumentOutOfRangeException("id");
				}
			};
		}

		private void OpenHostIfNecessary()
		{
			// An existing host is reused unless it is faulted, closing or closed; a null or dead
			// host is replaced by a new one.
			if (_serviceHost != null &&
			    _serviceHost.State != CommunicationState.Faulted &&
			    _serviceHost.State != CommunicationState.Closing &&
			    _serviceHost.State != CommunicationState.Closed)
			{
				return;
			}

			const string url = "net.pipe://localhost/EViewsDataNavigation";
			// The service receives this Db and the dispatcher of the thread constructing it;
			// Dispatcher.CurrentDispatcher creates one if that thread has none.
			_service = new ServiceGARRALINDatabaseEdx(this, Dispatcher.CurrentDispatcher, _contextAccessor);
			_serviceHost = new ServiceHost(_service, new Uri(url));
			_serviceHost.AddServiceEndpoint(typeof(IServiceGARRALINDatabaseEdx), CreateBinding(), "EdxInteractionService");

			// HTTP GET metadata publishing is switched off when a metadata behavior is present,
			// since the host only has a named-pipe address.
			var mdb = _serviceHost.Description.Behaviors.Find<ServiceMetadataBehavior>();
			if (mdb != null)
			{
				mdb.HttpGetEnabled = false;
			}

			_serviceHost.Open();
		}


		/// <summary>
		/// Returns any exception instead of throwing it, so a failure reaches the caller as a
		/// value. A non-null collection replaces the last search, and when a browser exists it is
		/// sent activate and add-selected messages.
		/// </summary>
		public Exception SeriesLoaded(ITimeSeriesCollection series)
		{
			try
			{
				_lastSearch = series;
				if (_lastSearch != null)
				{
					if (Browser != null)
					{
						Browser.SendActivateMessage();
						Browser.SendAddSelectedMessage();
					}
				}
			}
			catch (Exception e)
			{
				return e;
			}
			return null;
		}

		/// <summary>
		/// Restores the current process's main window to normal and brings it to the foreground;
		/// errors are returned, not thrown.
		/// </summary>
		public Exception Show()
		{
			try
			{
				Process currentProcess = Process.GetCurrentProcess();

				ShowWindowAsync(currentProcess.MainWindowHandle, SW_SHOWNORMAL);
				SetForegroundWindow(currentProcess.MainWindowHandle);
			}
			catch (Exception e)
			{
				return e;
			}

			return null;
		}

		/// <summary>
		/// Mutates seriesId in place: a blank series type is copied from the cached series with the
		/// same object id, and a non-blank one is kept. Returns the cached entry or null.
		/// </summary>
		private EViewsTimeSeries CheckAndMergeWithCache(string objectId, IgiSeriesId seriesId)
		{
			var seriesFromCache = GetSeriesFromCache(objectId);
			if (seriesFromCache != null && seriesId.SeriesType.IsBlank())
			{
				seriesId.SeriesType = seriesFromCache.SeriesType;
			}
			return seriesFromCache;
		}

		private EViewsTimeSeries GetSeriesFromCache(string objectId)
		{
			EViewsTimeSeries result;
			if (_seriesCache != null && objectId != null && _seriesCache.TryGetValue(objectId, out result))
				return result;
			return null;
		}

		/// <summary>
		/// MaxBufferSize equals MaxReceivedMessageSize, as buffered transfer requires. The infinite
		/// receive timeout keeps an idle connection from being dropped.
		/// </summary>
		private static Binding CreateBinding()
		{
			// source http://wcfsecurityguide.codeplex.com/releases/view/40390#DownloadId=127672
			// see section Configuring WCF Services to Accept Large Messages Safely
			return new NetNamedPipeBinding
				{
					SendTimeout = TimeSpan.FromMinutes(30),
					ReceiveTimeout = TimeSpan.MaxValue,
					CloseTimeout = TimeSpan.FromMinutes(30),
					MaxReceivedMessageSize = Int32.MaxValue, // Int32.MaxValue is the largest allowable
					MaxBufferSize = Int32.MaxValue, // Int32.MaxValue is the largest allowable
					MaxBufferPoolSize = 20000000,
					ReaderQuotas = new XmlDictionaryReaderQuotas
						{
							MaxArrayLength = 200000000,
							MaxBytesPerRead = 20000000,
							MaxDepth = 20000000,
							MaxNameTableCharCount = 20000000,
							MaxStringContentLength = 20000000
						}
				};
		}

		/// <summary>
		/// Splits the frequency text on single spaces and ignores the first token. Only with three
		/// or more tokens are the second and third parsed, as start and end dates, using the
		/// current culture. For example, "M 2000-01-01 2010-12-31" gives both dates, while "M" or
		/// an unparseable token leaves that date null.
		/// </summary>
		private static void GetDatePeriod(string destFreqInfo, out DateTime? startDate, out DateTime? endDate)
		{
			startDate = null; endDate = null;
			var splittedFreqInfo = destFreqInfo.Split(' ');

			if (splittedFreqInfo.Length >= 3)
			{
				DateTime startResult;
				if (DateTime.TryParse(splittedFreqInfo[1], out startResult))
				{
					startDate = startResult;
				}

				DateTime endResult;
				if (DateTime.TryParse(splittedFreqInfo[2], out endResult))
				{
					endDate = endResult;
				}
			}
		}

		#region IDatabase interface methods, explicitly implemented

		object IDatabase.GetAttributes()
		{
			return GetAttributes();
		}

		/// <summary>
		/// The interface passes attrNames by ref while the public method declares it out, so any
		/// incoming value is overwritten.
		/// </summary>
		object IDatabase.SearchByBrowser(object browserArgs, ref string attrNames)
		{
			return SearchByBrowser(browserArgs, out attrNames);
		}

		object IDatabase.GetCommandIds()
		{
			return GetCommandIds();
		}

		object IDatabase.DoCommand(string commandId, object args)
		{
			return DoCommand(commandId, args);
		}

		#endregion
	}
}
