/*
 * Interval of two limits: Contains needs both limits to accept a value, while IsLeftOf needs the
 * lower to accept it and the upper to reject it.
 */
namespace Garvobex.Um.Core
{
	public class Range
	{
		private readonly MinLimit _min;
		private readonly MaxLimit _max;

		public Range(MinLimit min, MaxLimit max)
		{
			_min = min;
			_max = max;
		}
		
		public bool Contains(double value)
		{
			return _min.Contains(value) && _max.Contains(value);
		}

		public bool IsLeftOf(double value)
		{
			return _min.Contains(value) && !_max.Contains(value);
		}
	}
}
