using System;

namespace ValleVex.Utils
{
	/// <summary>
	/// Service that is use for all Guid 
	/// methods. All methods relating 
	/// specifically to Guids
	/// (no related Guids methods used from third party dlls).
	/// </summary>
	public interface IGuidService
	{
        /// <summary>
        /// The compact form is a shortened string derived from a Guid.
        /// </summary>
        Guid NewGuid();
        string NewTruncatedCompactString();
    }
}
