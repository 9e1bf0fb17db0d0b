/*
 * Owns a file path and deletes that file on Dispose, so a using block removes it when done. A
 * failed delete is posted to the exception logger instead of being thrown from Dispose.
 */
using Eldeza.Infrastructure.Model.Exceptions;

namespace Eldeza.CadExportToDwg.Commands.ExportInfrastructure;

internal sealed class ExportTemporaryFile :
    IDisposable
{
    private readonly IConcurrentExceptionLogger _exceptionLogger;

    public ExportTemporaryFile(string filePath, IConcurrentExceptionLogger exceptionLogger)
    {
        Guard.ThrowIf.Argument.IsNull(filePath);
        Guard.ThrowIf.Argument.IsNull(exceptionLogger);

        FilePath = filePath;
        _exceptionLogger = exceptionLogger;
    }

    public string FilePath { get; }

    public void Dispose()
    {
        try
        {
            File.Delete(FilePath);
        }
        catch (Exception exception)
        {
            _exceptionLogger.Post(exception);
        }
    }
}
