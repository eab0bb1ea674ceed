/*
 * Serializable holder of optional hole values, each nullable so an unset value stays distinct from
 * zero.
 */
using System;

namespace Garvobex.Um.Core
{
	[Serializable]
	public class RoundLogHoleOptions
	{
		/// <summary>
		/// Only the two unit strings get initial values, starting empty rather than null; every
		/// numeric property starts as null.
		/// </summary>
		public RoundLogHoleOptions()
		{
			VoidDetectionPenetrationUnit = "";
			VoidDetectionSizeUnit = "";
		}
			
		public int? DrillBitNumber { get; set; }
		public int? NoOfDetectedVoids { get; set; }
		public double? VoidDetectionPenetrationLimit { get; set; }
		public string VoidDetectionPenetrationUnit { get; set; }
		public double? VoidDetectionSizeLimit { get; set; }
		public string VoidDetectionSizeUnit { get; set; }
		public int? ExpandStatus { get; set; }
		public double? InjectedMass { get; set; }
		public int? NoOfRecinCartridgeType1 { get; set; }
		public int? NoOfRecinCartridgeType2 { get; set; }
	}
}
