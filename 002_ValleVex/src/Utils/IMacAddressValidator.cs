/*
 * Declares validating a MAC address string, returning a bool.
 */
namespace ValleVex.Utils
{
	public interface IMacAddressValidator  
	{
		bool Validate(string macAddress);
	}
}
