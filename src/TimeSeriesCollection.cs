/*
 * Enumerates a list of series with an index that starts before the first item, so MoveNext must be
 * called before Current. A null list becomes empty, and Current returns null rather than throwing
 * when the index is out of range.
 */
using System.Collections;
using System.Collections.Generic;
using EViewsEdx;

namespace GARRALIN.DataInsight.Database.Edx
{
	public class TimeSeriesCollection : ITimeSeriesCollection
	{
		private IList<EViewsTimeSeries> _series;
		private int _index;

		public TimeSeriesCollection(IList<EViewsTimeSeries> series)
		{
			_series = series ?? new List<EViewsTimeSeries>();
			Reset();
		}

		public void Dispose()
		{
			_series = null;
		}

		public bool MoveNext()
		{
			_index++;
			return IsIndexValid(_index);
		}

		public void Reset()
		{
			_index = -1;
		}

		public EViewsTimeSeries Current
		{
			get
			{
				if (IsIndexValid(_index))
				{
					return _series[_index];
				}
				return null;
			}
		}

		object IEnumerator.Current
		{
			get { return Current; }
		}

		private bool IsIndexValid(int index)
		{
			return index >= 0 && index < _series.Count;
		}
	}
}
