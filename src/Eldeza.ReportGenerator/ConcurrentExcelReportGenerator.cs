/*
 * Produces an Excel report file from a DataTable and turns failures into a ReportGeneratingResult
 * instead of an exception. Null arguments are rejected before anything is written. After that, a
 * session is opened on the destination, filled with the accepted columns and disposed, and any
 * exception maps to a status.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.ReportGenerator.Resources;
using Eldeza.ReportGenerator.ReportSession;
using Prisarix.Common.Logging;
using System;

namespace Eldeza.ReportGenerator;

/// <summary>
/// Реализует <see cref="IConcurrentExcelReportGenerator" />.
/// </summary>
[InstancePerRequest(typeof(Core.Container.LifetimeScopes.IApplicationLifetimeTag))]
internal sealed class ConcurrentExcelReportGenerator : IConcurrentExcelReportGenerator
{
    private readonly ILogger _logger;

    /// <summary>
    /// Создает объект <see cref="ConcurrentExcelReportGenerator" />.
    /// </summary>
    /// <param name="logger"> Логгер. </param>
    /// <exception cref="ArgumentNullException"> <paramref name="logger" /> is null. </exception>
    public ConcurrentExcelReportGenerator(ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
    }

    /// <inheritdoc />
    public ReportGeneratingResult TryGenerateExcel(string pathToDestination,
                                                   System.Data.DataTable dataTable,
                                                   Predicate<string> isColumnDisplayed)
    {
        Guard.ThrowIf.Argument.IsNull(pathToDestination);
        Guard.ThrowIf.Argument.IsNull(isColumnDisplayed);
        Guard.ThrowIf.Argument.IsNull(dataTable);

        try
        {
            using IExcelReportSession session = ExcelReportSession.CreateSession(pathToDestination);

            session.FillWorkbook(dataTable,
                                 isColumnDisplayed);
        }
        catch (ReportSessionException exception)
        {
            _logger.Error("Report excel session throws {@Exception}",
                          exception);
            // A session exception carries its own status, which is passed on unchanged. Any other
            // exception becomes FailedToGenerateDocument.
            return exception.Status;
        }
        catch (Exception e)
        {
            _logger.Error("Excel generating throws {@Exception}",
                          e);

            return ReportGeneratingResult.FailedToGenerateDocument;
        }

        return ReportGeneratingResult.Ok;
    }
}
