// Stand-in for IxMilia.Dxf's entity types: only the members read by the server's CAD import.
using System.Collections.Generic;
using System.Globalization;

namespace IxMilia.Dxf
{
    public struct DxfPoint
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }
}

namespace IxMilia.Dxf.Entities
{
    public abstract class DxfEntity
    {
        protected DxfEntity(List<(int Code, string Value)> group)
        {
            Layer = "0";
            foreach (var (code, value) in group)
            {
                if (code == 8)
                {
                    Layer = value;
                }
            }
        }

        public string Layer { get; }

        protected static double ToDouble(string value) => double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);

        /// <summary>
        /// The point whose X, Y and Z come with the codes xCode, xCode + 10 and xCode + 20 (10/20/30, 11/21/31).
        /// </summary>
        protected static DxfPoint ReadPoint(List<(int Code, string Value)> group, int xCode)
        {
            var point = new DxfPoint();
            foreach (var (code, value) in group)
            {
                if (code == xCode) point.X = ToDouble(value);
                else if (code == xCode + 10) point.Y = ToDouble(value);
                else if (code == xCode + 20) point.Z = ToDouble(value);
            }

            return point;
        }
    }

    public class DxfLine : DxfEntity
    {
        internal DxfLine(List<(int Code, string Value)> group) : base(group)
        {
            P1 = ReadPoint(group, 10);
            P2 = ReadPoint(group, 11);
        }

        /// <summary>
        /// P1 and P2 can only be read here, while IxMilia.Dxf also lets them be set.
        /// </summary>
        public DxfPoint P1 { get; }
        public DxfPoint P2 { get; }
    }

    /// <summary>
    /// Vertices keep only X and Y here. IxMilia.Dxf's vertex also has a bulge and start and end
    /// widths, and this stub drops the code 42 bulges.
    /// </summary>
    public class DxfLwPolylineVertex
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    public class DxfLwPolyline : DxfEntity
    {
        /// <summary>
        /// Each code 10 starts a new vertex; the code 20 after it gives that vertex's Y.
        /// </summary>
        internal DxfLwPolyline(List<(int Code, string Value)> group) : base(group)
        {
            foreach (var (code, value) in group)
            {
                if (code == 38) Elevation = ToDouble(value);
                else if (code == 10) Vertices.Add(new DxfLwPolylineVertex { X = ToDouble(value) });
                else if (code == 20 && Vertices.Count > 0) Vertices[Vertices.Count - 1].Y = ToDouble(value);
            }
        }

        public double Elevation { get; }
        public IList<DxfLwPolylineVertex> Vertices { get; } = new List<DxfLwPolylineVertex>();
    }

    public class DxfVertex : DxfEntity
    {
        internal DxfVertex(List<(int Code, string Value)> group) : base(group)
        {
            Location = ReadPoint(group, 10);
        }

        public DxfPoint Location { get; }
    }

    public class DxfPolyline : DxfEntity
    {
        internal DxfPolyline(List<(int Code, string Value)> group) : base(group)
        {
        }

        public IList<DxfVertex> Vertices { get; } = new List<DxfVertex>();
    }
}
