/*
 * Request body for creating a tunnel: a name, a start section number, the tunnel line as a list of
 * coordinates, and nested drill plans that reuse HoleLine from the drill plan request.
 */
namespace Garvobex.Um.Server.Planning.CreateTunnel
{
    using System.Collections.Generic;

    using Garvobex.Um.Server.Planning.AddDrillPlan;

    public class CreateTunnelRequest
    {
        public CreateTunnelRequest(string tunnelName, double startSection, IList<Coordinate> tunnelLine, IList<DrillPlan> drillPlans)
        {
            TunnelName = tunnelName;
            StartSection = startSection;
            TunnelLine = tunnelLine;
            DrillPlans = drillPlans;
        }

        public string TunnelName { get; }

        public double StartSection { get; }

        public IList<Coordinate> TunnelLine { get; }

        public IList<DrillPlan> DrillPlans { get; }

        public class DrillPlan
        {
            /// <summary>
            /// Here the rig is a bool flag, whereas the command's drill plan tuple carries a
            /// RigFamily.
            /// </summary>
            public DrillPlan(string name, bool isSimba, IList<HoleLine> holes)
            {
                Name = name;
                Holes = holes;
                IsSimba = isSimba;
            }

            public string Name { get; }

            public bool IsSimba { get; }

            public IList<HoleLine> Holes { get; }
        }
    }
}
