/*
 * Names a drill plan for a rig family and numbers its holes as they are added.
 */
using System.Collections.Generic;

using Garvobex.Um.Core;

namespace Garvobex.Um.Server.Planning;

public class DrillPlan : Entity
{
    private readonly List<DrillPlanHole> _holes = new List<DrillPlanHole>();

    protected DrillPlan()
    {
    }

    public DrillPlan(string name, RigFamily rigFamily)
        : this(name, rigFamily, new List<ReferenceSystemLine>())
    {
    }

    public DrillPlan(string name, RigFamily rigFamily, IEnumerable<ReferenceSystemLine> holes)
    {
        Name = name;
        RigFamily = rigFamily;

        // Holes go through AddHole, so the constructor numbers them the same way.
        foreach (var holeLine in holes) {
            AddHole(holeLine);
        }
    }

    public virtual string Name { get; private set; }
    public virtual RigFamily RigFamily { get; private set; }
    public virtual IReadOnlyList<DrillPlanHole> Holes => _holes;

    public void AddHole(ReferenceSystemLine holeLine)
    {
        // The id is the count before adding, so holes get "0", "1", "2" in order; numbering starts
        // over for each plan.
        _holes.Add(new DrillPlanHole(_holes.Count.ToString(), holeLine));
    }
}
