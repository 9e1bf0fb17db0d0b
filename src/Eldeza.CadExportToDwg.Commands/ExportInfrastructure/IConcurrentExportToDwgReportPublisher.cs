/*
 * Publishes an ExportToDwgReport, but only when it contains problems.
 */
namespace Eldeza.CadExportToDwg.Commands.ExportInfrastructure;

internal interface IConcurrentExportToDwgReportPublisher
{
    void PublishIfHasProblems(ExportToDwgReport report);
}
