/*
 * One drill hole, identified by a string id and stored as its start and end coordinates in the
 * reference system.
 */
using Garvobex.Um.Core;

namespace Garvobex.Um.Server.Planning;

public class DrillPlanHole : Entity
{
    protected DrillPlanHole()
    {
    }

    public DrillPlanHole(string holeId, ReferenceSystemLine holeLine)
    {
        HoleId = holeId;
        // Only the two endpoints are kept, not the line object itself.
        StartPoint = holeLine.StartPoint;
        EndPoint = holeLine.EndPoint;
    }

    public virtual string HoleId { get; private set; }
    public virtual ReferenceSystemCoordinate StartPoint { get; private set; }
    public virtual ReferenceSystemCoordinate EndPoint { get; private set; }
}
