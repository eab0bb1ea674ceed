/*
 * Declares a command handler for importing scanned data, and an importer that parses a content
 * string into a Result.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels.ImportScannedData;

public interface IImportScannedDataHandler
{
    Task<Result<Unit>> Handle(
        ImportScannedDataCommand command);
}

public interface IScannedDataImporter
{
    Result<ScannedDataParseResult> Import(string content);
}
