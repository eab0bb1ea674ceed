/*
 * Declares a bolt report handler that takes an id and a section range, and a generator that
 * returns a list of projected bolt holes for a tunnel.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels.GetBoltReport;

public interface IGetBoltReportHandler
{
    Task<Result<GetBoltReportResult>> Handle(Guid id, double startSection, double endSection);
}

public interface IBoltReportGenerator
{
    List<ProjectedBoltHole> Generate(Tunnel tunnel, double startSection, double endSection);
}
