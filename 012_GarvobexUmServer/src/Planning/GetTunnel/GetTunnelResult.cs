/*
 * Result of the tunnel query, holding the tunnel's id, start section, tunnel line coordinates,
 * ordered sections and width. Each nested Section pairs a section number and camber with a Contour
 * made of 2D coordinates. The setters are protected, so values change only in constructors or
 * derived types.
 */
using System;
using System.Collections.Generic;

namespace Garvobex.Um.Server.Planning.GetTunnel
{
    public class GetTunnelResult
    {
        public GetTunnelResult(Guid id, double startSection, IEnumerable<Coordinate> tunnelLine, IEnumerable<Section> sections, double width)
        {
            Id = id;
            StartSection = startSection;
            TunnelLine = tunnelLine;
            Sections = sections;
            Width = width;
        }

        public Guid Id { get; protected set; }

        public double StartSection { get; protected set; }

        /// <summary>
        /// GetTunnelHandler supplies a deferred Select over the tunnel line coordinates, which is
        /// evaluated only when it is enumerated.
        /// </summary>
        public IEnumerable<Coordinate> TunnelLine { get; protected set; }

        /// <summary>
        /// GetTunnelHandler passes a list here that is already materialized and sorted by section.
        /// </summary>
        public IEnumerable<Section> Sections { get; protected set; }

        public double Width { get; protected set; }

        public class Section
        {
            public Section(double number, double camber, Contour contour)
            {
                Number = number;
                Camber = camber;
                Contour = contour;
            }

            public double Number { get; protected set; }

            public double Camber { get; protected set; }

            public Contour Contour { get; protected set; }
        }

        public class Contour
        {
            public Contour(IEnumerable<Coordinate2D> coordinates)
            {
                Coordinates = coordinates;
            }

            public IEnumerable<Coordinate2D> Coordinates { get; protected set; }
        }
    }
}
