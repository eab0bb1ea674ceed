/*
 * Exception for a section outside the tunnel line, whose message gives the section and both bounds
 * formatted with ToStringInvariant.
 */
using System;

namespace Garvobex.Um.Core
{
	public class SectionOutOfRangeOfTunnelLineException : Exception
	{
		public SectionOutOfRangeOfTunnelLineException(double section, double tunnelMinSection, double tunnelMaxSection) : base(
			$"Section {section.ToStringInvariant()} is out of range of tunnel line between {tunnelMinSection.ToStringInvariant()} - {tunnelMaxSection.ToStringInvariant()}")
		{

		}
	}
}
