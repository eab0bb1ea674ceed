/*
 * Turns MWD holes along a tunnel into slice values. It builds a tunnel definition from the tunnel
 * line's centre-line coordinates, converts the holes to the core calculator's hole type, and asks
 * a SlicingCalculator for the plate at one section or at each step of a section range. Each
 * plate's boxes are flattened, boxes without any value are dropped, and every remaining box
 * becomes an MwdValue. That value sits at the box position shifted half a plate thickness along
 * the plate normal. The constructor's settings drive the calculator and set both the step size and
 * the shift.
 */
using System.Collections.Generic;
using System.Linq;
using ValleVex;
using ValleVex.Extensions;
using ValleVex.Mathematics.Geometry.Primitives;
using Garvobex.Um.Core;
using Garvobex.Um.Core.Mwd;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class MwdSliceFactory : IMwdSliceFactory
    {
        private readonly MwdSlicingSetting _settings;

        public MwdSliceFactory(MwdSlicingSetting settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// An empty hole list returns an empty list at once, before any tunnel definition or
        /// calculator is built.
        /// </summary>
        public IEnumerable<MwdValue>CreateSlice(IList<MwdParameterHole> holes, TunnelLine tunnelLine, SectionNumber section)
        {
            if (holes.IsEmpty())
            {
                return new List<MwdValue>();
            }

            var tunnelDefinition = CreateTunnelDefinition(tunnelLine);

            var slicingCalculator = new SlicingCalculator(tunnelDefinition, _settings);
            var holesInCalculator = CreateCalculatorHoles(holes);
            return slicingCalculator
                .Calculate(holesInCalculator, section)
                .Pipe(CreateMwdValues);
        }

        /// <summary>
        /// SectionNumber arguments convert implicitly to the double parameters of
        /// CreateSliceGroups.
        /// </summary>
        public IEnumerable<MwdValue> CreateSlices(IList<MwdParameterHole> holes, TunnelLine tunnelLine, SectionNumber startSection, SectionNumber endSection)
        {
            if (holes.IsEmpty())
            {
                return new List<MwdValue>();
            }

            // CreateSliceGroups is an iterator, so the per-section calculations run only as the
            // flattened result is enumerated, not when this method returns.
            return CreateSliceGroups(holes, CreateTunnelDefinition(tunnelLine), startSection, endSection).SelectMany(value => value);
        }

        private IEnumerable<IEnumerable<MwdValue>> CreateSliceGroups(IEnumerable<MwdParameterHole> holes, TunnelDefinition tunnelDefinition, double startSection, double endSection)
        {
            // The calculator and the converted holes are created once and reused for every section
            // in the range.
            var calculator = new SlicingCalculator(tunnelDefinition, _settings);
            var calculatorHoles = CreateCalculatorHoles(holes);
            // The range is half-open. For example, start 10, end 12 and thickness 0.5 give
            // sections 10, 10.5, 11 and 11.5. A PlateThickness of zero or below never moves the
            // section forward, so the sequence does not end.
            for (var section = startSection; section < endSection; section += _settings.PlateThickness)
            {
                yield return calculator
                    .Calculate(calculatorHoles, section)
                    .Pipe(CreateMwdValues);
            }
        }

        private static TunnelDefinition CreateTunnelDefinition(TunnelLine tunnelLine)
        {
            // The centre line keeps the order of the tunnel line's coordinates.
            var centerLine = tunnelLine.Coordinates.Select(coordinate => coordinate.ToPoint3D()).ToList();
            return new TunnelDefinition(new SectionResolver(), tunnelLine.StartSection, centerLine);
        }

        private IEnumerable<MwdValue> CreateMwdValues(SlicingCalculationResult slicingCalculationResult)
        {
            var plate = slicingCalculationResult.Plate;
            // Boxes is a nested collection, flattened here. The position of each box with a value
            // is moved by PlateThickness/2 along the plate normal; for example, a thickness of 2
            // places the value one unit along the normal.
            return plate.Boxes
                .SelectMany(box => box)
                .Where(box => box.HasAtLeastOneValue)
                .Select(box =>
                    new MwdValue(
                        (box.Position.ToAcPoint() + _settings.PlateThickness / 2.0 * plate.Normal.ToAcPoint()).ToGeoSystemCoordinate(),
                        box.WeightedValue));
        }

        /// <summary>
        /// Each core hole gets an empty string and the geo line. Its samples come from a delegate
        /// that rebuilds the list from the source enumerable every time it is called.
        /// </summary>
        private static IList<Core.Mwd.MwdParameterHole> CreateCalculatorHoles(IEnumerable<MwdParameterHole> holes)
        {
            return holes.Select(h =>
                new Core.Mwd.MwdParameterHole(string.Empty, h.HoleLineInGeoSystem.ToLine3D(), () =>
                    h.Samples.Select(s => new Core.Mwd.MwdParameterSample(s.Coordinate.ToPoint3D(), s.Value)).ToList()
                )).ToList();
        }
    }
}
