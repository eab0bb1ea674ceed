/*
 * Immutable pair of a boom count and the average advance rate in meters per day for rounds with
 * that boom count.
 */
namespace Garvobex.Um.Server.Analysis.Sites.GetSiteReport
{
	public class MachineTypeAdvanceRateResult
	{
		public MachineTypeAdvanceRateResult(int numberOfBooms, double averageAdvanceRateInMetersPerDay)
		{
			NumberOfBooms = numberOfBooms;
			AverageAdvanceRateInMetersPerDay = averageAdvanceRateInMetersPerDay;
		}

		public int NumberOfBooms { get; }
		public double AverageAdvanceRateInMetersPerDay { get; }
	}
}
