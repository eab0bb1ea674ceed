/*
 * Creates plan identifiers from a new random Guid.
 */
using System;

namespace Garvobex.Um.Core
{
    public static class IredesPlanIdHandler
    {
        public static string GeneratePlanId()
        {
            var guidAsBytes = Guid.NewGuid().ToByteArray();
            // set the last 4 bytes to zero
            guidAsBytes[12] = 0;
            guidAsBytes[13] = 0;
            guidAsBytes[14] = 0;
            guidAsBytes[15] = 0;

            // Format "N" gives 32 lower-case hex digits without hyphens, and the first 24 of them
            // are kept.
            return new Guid(guidAsBytes).ToString("N").Substring(0, 24);
        }
    }
}
