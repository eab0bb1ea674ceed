// Stand-in for IxMilia.Dxf's DxfFile: reads the ENTITIES section of an ASCII DXF (LINE, LWPOLYLINE, POLYLINE/VERTEX/SEQEND).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using IxMilia.Dxf.Entities;

namespace IxMilia.Dxf
{
    public class DxfFile
    {
        public IList<DxfEntity> Entities { get; } = new List<DxfEntity>();

        /// <summary>
        /// Reads group-code/value line pairs; throws when a group code is not a number or lacks its value.
        /// </summary>
        public static DxfFile Load(Stream stream)
        {
            var pairs = ReadPairs(new StreamReader(stream));
            var file = new DxfFile();
            var inEntities = false;
            DxfPolyline openPolyline = null;
            for (var i = 0; i < pairs.Count; i++)
            {
                var (code, value) = pairs[i];
                if (code != 0)
                {
                    continue;
                }

                if (value == "SECTION")
                {
                    inEntities = i + 1 < pairs.Count && pairs[i + 1].Code == 2 && pairs[i + 1].Value == "ENTITIES";
                    continue;
                }

                if (value == "ENDSEC" || value == "EOF")
                {
                    inEntities = false;
                    continue;
                }

                if (!inEntities)
                {
                    continue;
                }

                var group = Group(pairs, i);
                // Only LINE, LWPOLYLINE, and POLYLINE with its VERTEX entities are kept here.
                // IxMilia.Dxf reads many more entity types, such as CIRCLE, ARC and TEXT, which
                // this stub skips.
                switch (value)
                {
                    case "LINE":
                        file.Entities.Add(new DxfLine(group));
                        break;
                    case "LWPOLYLINE":
                        file.Entities.Add(new DxfLwPolyline(group));
                        break;
                    case "POLYLINE":
                        openPolyline = new DxfPolyline(group);
                        file.Entities.Add(openPolyline);
                        break;
                    case "VERTEX" when openPolyline != null:
                        openPolyline.Vertices.Add(new DxfVertex(group));
                        break;
                    case "SEQEND":
                        openPolyline = null;
                        break;
                }
            }

            return file;
        }

        private static List<(int Code, string Value)> ReadPairs(TextReader reader)
        {
            var pairs = new List<(int Code, string Value)>();
            string codeLine;
            while ((codeLine = reader.ReadLine()) != null)
            {
                if (codeLine.Trim().Length == 0 && reader.Peek() < 0)
                {
                    break;
                }

                // Only ASCII group-code/value lines are read. IxMilia.Dxf also reads binary DXF,
                // which makes this int.Parse throw.
                var code = int.Parse(codeLine.Trim(), CultureInfo.InvariantCulture);
                var value = reader.ReadLine() ?? throw new InvalidDataException("Group code " + code + " has no value.");
                pairs.Add((code, value.Trim()));
            }

            return pairs;
        }

        /// <summary>
        /// The pairs after the entity's 0-code line, up to the next 0-code line.
        /// </summary>
        private static List<(int Code, string Value)> Group(List<(int Code, string Value)> pairs, int start)
        {
            var group = new List<(int Code, string Value)>();
            for (var i = start + 1; i < pairs.Count && pairs[i].Code != 0; i++)
            {
                group.Add(pairs[i]);
            }

            return group;
        }
    }
}
