/*
 * Turns space-separated production log rows into IredesProductionLogEntry objects by pairing each
 * value with the header at the same position. ParseLogEntry creates a fresh entry in the shared
 * _currentLogEntry field and then runs the setter action mapped to each known header, which writes
 * its parsed value into that field. ParseLogEntries repeats this for every row. Numbers and dates
 * are read with the invariant culture, and durations go through ParseTimeSpan.
 */
using ValleVex.Extensions;
using ValleVex.Iredes.Entities.Iredes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ValleVex.Iredes.Services.ProductionLogImport
{
    public class ProductionLogEntryParser
    {
        private IredesProductionLogEntry _currentLogEntry;

        /// <summary>
        /// Drops the first two characters and splits on H, M and S, so "PT1H2M3S" becomes "1H2M3S"
        /// and then parts 1, 2, 3 plus a trailing empty part, giving 1:02:03. Hours, minutes and
        /// seconds must all be present, in that order.
        /// </summary>
        public TimeSpan ParseTimeSpan(string input)
        {
            var parts = DiscardTimeSpanPrefix(input).Split('H', 'M', 'S');

            var hours = parts[0].ParseIntInvariant();
            var minutes = parts[1].ParseIntInvariant();
            var seconds = parts[2].ParseIntInvariant();

            return new TimeSpan(hours, minutes, seconds);
        }

        private static string DiscardTimeSpanPrefix(string input) => input.Substring(2);
        
        /// <summary>
        /// ToList parses every row at once rather than when the caller enumerates the result.
        /// </summary>
        public IEnumerable<IredesProductionLogEntry> ParseLogEntries(
            IEnumerable<string> headers, IEnumerable<string> entryRows) =>
                entryRows.Select(row => ParseLogEntry(headers, row)).ToList();

        public IredesProductionLogEntry ParseLogEntry(IEnumerable<string> headers, string row)
        {
            var parsingActionDictionary = new Dictionary<string, Action<string>>()
            {
                { "Date", ParseDateTime},
                { "LengthDrilled", ParseMetersDrilled},
                { "NumHMan", ParseHolesDrilled },
                { "AvgPenetr", ParseAveragePenetrationRate },
                { "TimePerc", ParsePercussionTime },
                { "TimeRun", ParseRunTime },
                { "TimeTram", ParseTramTime },
                { "FuelConsumption", ParseFuelConsumption },
            };

            // Values match headers by position only. A row with fewer parts than headers throws,
            // and extra parts are ignored. A doubled space inserts an empty part that shifts every
            // later value. For headers NumHMan, Foo and TimeRun with the row "12 x PT0H5M0S",
            // HolesDrilled is 12, Foo is skipped and RunTime is five minutes.
            var rowParts = row.Split(' ');
            _currentLogEntry = new IredesProductionLogEntry();
            for (int index = 0; index < headers.Count(); index++)
            {
                var value = rowParts[index];
                var headerName = headers.ElementAt(index);

                // Headers without an action are skipped, and a repeated known header overwrites
                // the earlier value.
                if (parsingActionDictionary.ContainsKey(headerName))
                {
                    parsingActionDictionary[headerName].Invoke(value);
                }
            }

            return _currentLogEntry;
        }

        private void ParseTramTime(string value)
        {
            _currentLogEntry.TramTime = ParseTimeSpan(value);
        }

        private void ParseFuelConsumption(string value)
        {
            _currentLogEntry.FuelConsumptionInLiters = double.Parse(value, CultureInfo.InvariantCulture);
        }

        private void ParseRunTime(string value)
        {
            _currentLogEntry.RunTime = ParseTimeSpan(value);
        }

        private void ParsePercussionTime(string value)
        {
            _currentLogEntry.PercussionTime = ParseTimeSpan(value);
        }

        private void ParseAveragePenetrationRate(string value)
        {
            _currentLogEntry.AveragePenetrationRateInMetersPerSecond = double.Parse(value, CultureInfo.InvariantCulture);
        }

        private void ParseHolesDrilled(string value)
        {
            _currentLogEntry.HolesDrilled = int.Parse(value, CultureInfo.InvariantCulture);
        }

        private void ParseMetersDrilled(string value)
        {
            _currentLogEntry.MetersDrilled = double.Parse(value, CultureInfo.InvariantCulture);
        }

        private void ParseDateTime(string value)
        {
            _currentLogEntry.Date = DateTime.Parse(value, CultureInfo.InvariantCulture);
        }
    }
}
