/*
 * Builds a Word report from a template and a DataTable, returning a ReportGeneratingResult for
 * expected failures. Template checks run first and return before any file is touched. A session
 * then copies the template to the destination, replaces the custom properties and fills the first
 * table; disposing the session closes the document. The class also reads a template's title.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.ReportGenerator.Resources;
using Eldeza.ReportGenerator.ReportSession;
using Prisarix.Common.Logging;
using System;
using System.Data;
using System.IO;

namespace Eldeza.ReportGenerator;

/// <summary>
/// Реализует <see cref="IConcurrentWordReportGenerator" />.
/// </summary>
[InstancePerRequest(typeof(Core.Container.LifetimeScopes.IApplicationLifetimeTag))]
internal sealed class ConcurrentWordReportGenerator : IConcurrentWordReportGenerator
{
    private readonly ILogger _logger;

    /// <summary>
    /// Создает объект <see cref="ConcurrentWordReportGenerator" />.
    /// </summary>
    /// <param name="logger"> Логгер. </param>
    /// <exception cref="ArgumentNullException"> <paramref name="logger" /> is null. </exception>
    public ConcurrentWordReportGenerator(ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
    }

    /// <inheritdoc />
    public ReportGeneratingResult TryGenerateWord(string pathToDestination,
                                                  System.Data.DataTable dataTable,
                                                  TemplateData templateData,
                                                  Predicate<string> isColumnDisplayed)
    {
        Guard.ThrowIf.Argument.IsNull(pathToDestination);
        Guard.ThrowIf.Argument.IsNull(isColumnDisplayed);
        Guard.ThrowIf.Argument.IsNull(templateData);
        Guard.ThrowIf.Argument.IsNull(dataTable);

        // An empty path gives TemplateFileNotSet and a missing file gives TemplateFileNotFound. In
        // both cases the destination is left untouched.
        if (string.IsNullOrEmpty(templateData.Path))
            return ReportGeneratingResult.TemplateFileNotSet;

        if (!File.Exists(templateData.Path))
            return ReportGeneratingResult.TemplateFileNotFound;

        try
        {
            using IWordReportSession session = WordReportSession.CreateSession(pathToDestination,
                                                                               templateData.Path);
            // Properties are replaced before the table is filled, so text in the pattern row is
            // already substituted when that row is cloned for each data row.
            session.SetCustomProperties(templateData.CustomProperties);
            session.FillTable(dataTable,
                              isColumnDisplayed);
        }
        catch (ReportSessionException exception)
        {
            _logger.Error("Report word session throws {@Exception}",
                          exception);
            // Table problems found while filling, such as no table or too few rows, arrive here
            // with their own status.
            return exception.Status;
        }
        catch (Exception e)
        {
            _logger.Error("Word generating throws {@Exception}",
                          e);

            return ReportGeneratingResult.FailedToGenerateDocument;
        }

        return ReportGeneratingResult.Ok;
    }

    /// <inheritdoc />
    public string GetWordTemplateTitleOrEmpty(string pathToTemplate)
    {
        Guard.ThrowIf.Argument.IsNull(pathToTemplate);

        return WordReportSession.GetWordTemplateTitleOrEmpty(pathToTemplate);
    }
}
