/*
 * Imports an uploaded production log for a site. The file type is determined from the file name
 * and the content. The same site id, name and stream are then forwarded to the matching
 * log-specific import handler. Types with no handler produce a FileTypeNotSupported error.
 */
namespace Garvobex.Um.Server.Analysis.Sites.ImportProductionLog
{
	using System;
	using System.IO;
	using System.Threading.Tasks;
	using Um.Core;

	public class ImportProductionLogHandler : IImportProductionLogHandler
	{
		private readonly IFileTypeEstablisher _fileTypeEstablisher;
		private readonly IImportIredesQualityLogHandler _importIredesQualityLogHandler;
		private readonly IImportBoomerQualityLogHandler _importBoomerQualityLogHandler;
		private readonly IImportWelnenoProfileLogHandler _importWelnenoProfileLogHandler;

		public ImportProductionLogHandler(
			IFileTypeEstablisher fileTypeEstablisher,
			IImportIredesQualityLogHandler importIredesQualityLogHandler,
			IImportBoomerQualityLogHandler importBoomerQualityLogHandler,
			IImportWelnenoProfileLogHandler importWelnenoProfileLogHandler)
		{
			_fileTypeEstablisher = fileTypeEstablisher;
			_importIredesQualityLogHandler = importIredesQualityLogHandler;
			_importBoomerQualityLogHandler = importBoomerQualityLogHandler;
			_importWelnenoProfileLogHandler = importWelnenoProfileLogHandler;
		}

		public async Task<Result<Unit>> Handle(Guid siteId, string fileName, Stream content)
		{
			// The stream is consulted here and then passed on unchanged to the chosen handler.
			var fileType = _fileTypeEstablisher.GetFileType(fileName, content); 

			// Only the matching arm runs, so exactly one handler is awaited. Any other value,
			// including unknown types, yields FileTypeNotSupported without importing anything.
			return fileType switch
			{
				LogFileType.IredesQualityLog => await _importIredesQualityLogHandler.Handle(siteId, fileName, content),
				LogFileType.BoomerQualityLog => await _importBoomerQualityLogHandler.Handle(siteId, fileName, content),
				LogFileType.WelnenoProfileLog  => await _importWelnenoProfileLogHandler.Handle(siteId, fileName, content),
				_                  => Result<Unit>.Error(Error.FileTypeNotSupported)
			};
		}

	}
}
