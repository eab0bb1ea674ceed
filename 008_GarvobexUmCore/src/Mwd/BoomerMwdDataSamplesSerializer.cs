/*
 * Converts lists of BoomerMwdSample to a flat byte array and back, with one fixed-size row per
 * sample. Serialize and Parse walk the same field order. Each helper writes or reads at a position
 * shared by ref and advances it by the field width, so the Add and Parse helpers must stay in
 * matching order. Values go through BitConverter, so the byte order is that of the running
 * machine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Garvobex.Um.Core.Mwd
{
    public static class BoomerMwdDataSamplesSerializer
    {
        /// <summary>
        /// Bytes per sample: a 4-byte int depth, an 8-byte DateTime tick count and eight 8-byte
        /// doubles, 4 + 8 + 8 × 8 = 76. This must change whenever a field is added to or removed
        /// from the row.
        /// </summary>
        private const int ArrayRowSize = 76;

        public static byte[] Serialize(IList<BoomerMwdSample> mwdDataSamples)
        {
            // The array is sized exactly for all rows. An empty list yields an empty array, which
            // Parse turns back into no samples.
            var array = new byte[ArrayRowSize * mwdDataSamples.Count];
            var position = 0;
            foreach (var sample in mwdDataSamples)
            {
                AddInteger(sample.HoleDepthInMillimeter, array, ref position);
                AddDateTime(sample.SampleDate, array, ref position);
                AddDouble(sample.PenetrationRate, array, ref position);
                AddDouble(sample.PercussivePressure, array, ref position);
                AddDouble(sample.FeedPressure, array, ref position);
                AddDouble(sample.DampingPressure, array, ref position);
                AddDouble(sample.RotationSpeed, array, ref position);
                AddDouble(sample.RotationPressure, array, ref position);
                AddDouble(sample.WaterFlow, array, ref position);
                AddDouble(sample.WaterPressure, array, ref position);
            }

            return array;
        }

        private static void AddInteger(int integer, byte[] array, ref int position)
        {
            var bytes = BitConverter.GetBytes(integer);
            Array.Copy(bytes, 0, array, position, 4);
            position += 4;
        }

        private static void AddDateTime(DateTime dateTime, byte[] array, ref int position)
        {
            // Only Ticks are stored, so DateTime.Kind is lost and parsed dates come back with Kind
            // Unspecified.
            var bytes = BitConverter.GetBytes(dateTime.Ticks);
            Array.Copy(bytes, 0, array, position, 8);
            position += 8;
        }

        private static void AddDouble(double d, byte[] array, ref int position)
        {
            var bytes = BitConverter.GetBytes(d);
            Array.Copy(bytes, 0, array, position, 8);
            position += 8;
        }

        public static IEnumerable<BoomerMwdSample> Parse(byte[] array)
        {
            if (array == null || array.Length == 0)
            {
                return Enumerable.Empty<BoomerMwdSample>();
            }

            // Integer division drops any trailing partial row. For example, a 160-byte array
            // yields 2 samples and its last 8 bytes are ignored.
            var rows = array.Length / ArrayRowSize;
            var position = 0;
            var samples = new List<BoomerMwdSample> { Capacity = rows };
            for (var i = 0; i < rows; i++)
            {
                // Object-initializer assignments run in written order, which makes the shared
                // position read the fields in the same order Serialize wrote them.
                var sample = new BoomerMwdSample
                {
                    HoleDepthInMillimeter = ParseInteger(array, ref position),
                    SampleDate = ParseDateTime(array, ref position),
                    PenetrationRate = ParseDouble(array, ref position),
                    PercussivePressure = ParseDouble(array, ref position),
                    FeedPressure = ParseDouble(array, ref position),
                    DampingPressure = ParseDouble(array, ref position),
                    RotationSpeed = ParseDouble(array, ref position),
                    RotationPressure = ParseDouble(array, ref position),
                    WaterFlow = ParseDouble(array, ref position),
                    WaterPressure = ParseDouble(array, ref position)
                };
                samples.Add(sample);
            }

            return samples;
        }

        private static int ParseInteger(byte[] array, ref int position)
        {
            var value = BitConverter.ToInt32(array, position);
            position += 4;
            return value;
        }

        private static double ParseDouble(byte[] array, ref int position)
        {
            var d = BitConverter.ToDouble(array, position);
            position += 8;
            return d;
        }

        private static DateTime ParseDateTime(byte[] array, ref int position)
        {
            var ticks = BitConverter.ToInt64(array, position);
            position += 8;
            return new DateTime(ticks);
        }
    }
}
