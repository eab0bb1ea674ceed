/*
 * Serializable record of bolt details. The constructor sets the string properties to empty and
 * both dates to AcEnvironment.DefaultOldDateTime, while BoltLength and GroutWaterRatio start at 0.
 */
using System;

namespace Garvobex.Um.Core
{
	[Serializable]
	public class BoltInformation
	{
		public BoltInformation()
		{
			BoltType = "";
			BoltInstallationStart = ValleVex.Utils.AcEnvironment.DefaultOldDateTime;
			BoltInstallationStop = ValleVex.Utils.AcEnvironment.DefaultOldDateTime;
			BoltMaterial = "";
		}

		public string BoltType { get; set; }

		public int BoltLength { get; set; }

		public double GroutWaterRatio { get; set; }

		public DateTime BoltInstallationStart { get; set; }

		public DateTime BoltInstallationStop { get; set; }

		public string BoltMaterial { get; set; }
	}
}
