/*
 * Holds the overbreak and underbreak polygons of a section and their total areas. Each total is
 * summed on its first read and then cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class AreaDeviation
    {
        private readonly Lazy<double> _overbreakArea;
        private readonly Lazy<double> _underbreakArea;

        /// <summary>
        /// Nothing creates a fresh empty instance on every access, and both of its areas are 0.
        /// </summary>
        public static AreaDeviation Nothing => new(new List<Polygon>(), new List<Polygon>());

        public AreaDeviation(IEnumerable<Polygon> overbreak, IEnumerable<Polygon> underbreak)
        {
            Overbreak = overbreak;
            Underbreak = underbreak;

            // The sum is lazy, so the sequences are enumerated when an area is first read and not
            // in the constructor.
            _overbreakArea = new Lazy<double>(() => Overbreak.Sum(p => p.Area));
            _underbreakArea = new Lazy<double>(() => Underbreak.Sum(p => p.Area));
        }

        public double OverbreakArea => _overbreakArea.Value;

        public double UnderbreakArea => _underbreakArea.Value;

        public IEnumerable<Polygon> Overbreak { get; }
        public IEnumerable<Polygon> Underbreak { get; }
    }
}
