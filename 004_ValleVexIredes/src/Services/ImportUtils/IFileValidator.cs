using System.Collections.Generic;

namespace ValleVex.Iredes.Services.ImportUtils
{
    public interface IFileValidator<TContainer>
    { 
        IList<string> ValidFileExtensions { get; }
        /// <summary>
        /// Validates all files within an folder.
        /// </summary>
        IEnumerable<FileValidationResult<TContainer>> ValidateFolder(string path);

        /// <summary>
        /// Validates a file with <see cref="ValidFileExtensions"/>
        /// </summary>
        Maybe<FileValidationResult<TContainer>> ValidateFile(string filePath);
	}
}
