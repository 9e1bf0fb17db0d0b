namespace Eldeza.ReportGenerator.Visualization;

using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Forms;
using Core.Container.Attributes;
using Core.Container.LifetimeScopes;
using Core.Wpf;
using Resources;

/// <summary>
/// Creates a report with user interaction.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed partial class ConcurrentInteractiveReportGenerator : IConcurrentInteractiveReportGenerator
{
    /// <summary>
    /// Represents a method that tries to open a report.
    /// </summary>
    private delegate bool TryOpenReport(string reportPath);

    /// <summary>
    /// The 'Microsoft Word document' filter in Save file Dialog.
    /// </summary>
    private const string WordFilesFilter = "Word document (*.docx)|*.docx";

    /// <summary>
    /// The 'Microsoft Excel Workbook' filter in Save file Dialog.
    /// </summary>
    private const string ExcelFilesFilter = "Excel workbook (*.xlsx)|*.xlsx";

    /// <summary>
    /// The Excel report generator.
    /// </summary>
    private readonly IConcurrentExcelReportGenerator _excelReportGenerator;

    /// <summary>
    /// The Word report generator.
    /// </summary>
    private readonly IConcurrentWordReportGenerator _wordReportGenerator;

    /// <summary>
    /// The report opener.
    /// </summary>
    private readonly IConcurrentReportOpener _reportOpener;

    /// <summary>
    /// The UI message box wrapper instance.
    /// </summary>
    private readonly IModalWindowService _modalWindowService;

    /// <summary>
    /// Initializes new instance of <see cref="ConcurrentInteractiveReportGenerator"/> class.
    /// </summary>
    /// <param name="excelReportGenerator">The Excel report generator.</param>
    /// <param name="wordReportGenerator">The Word report generator.</param>
    /// <param name="reportOpener">The report opener.</param>
    /// <param name="modalWindowService">The UI message box wrapper instance.</param>
    public ConcurrentInteractiveReportGenerator(
        IConcurrentExcelReportGenerator excelReportGenerator,
        IConcurrentWordReportGenerator wordReportGenerator,
        IConcurrentReportOpener reportOpener,
        IModalWindowService modalWindowService)
    {
        // Every dependency is checked before any field is assigned, so a failed guard leaves no
        // half-built instance.
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(reportOpener);
        Guard.ThrowIf.Argument.IsNull(wordReportGenerator);
        Guard.ThrowIf.Argument.IsNull(excelReportGenerator);
        _excelReportGenerator = excelReportGenerator;
        _wordReportGenerator = wordReportGenerator;
        _reportOpener = reportOpener;
        _modalWindowService = modalWindowService;
    }

    /// <summary>
    /// Gets the report destination path.
    /// </summary>
    /// <param name="filters">The filters.</param>
    /// <param name="destinationPath">The destination path.</param>
    /// <param name="suggestedName">The suggested name.</param>
    /// <returns><c>True</c> if destination selected; otherwise - <c>False</c>.</returns>
    private bool GetDestinationPath(string filters, [MaybeNullWhen(false)] out string destinationPath, string? suggestedName = null)
    {
        // The dialog is disposed when this method returns, so the chosen file name is read before
        // leaving the method.
        using var saveFileDialog = new SaveFileDialog
        {
            Filter = filters,
            FileName = suggestedName ?? string.Empty
        };

        // Showing the dialog through the modal window service attaches it to an owner window
        // rather than leaving it ownerless.
        var dialogResult = _modalWindowService.ShowDialogOnOwner(saveFileDialog);

        // A null result is treated like Cancel: only an explicit true counts as a chosen
        // destination.
        if (dialogResult.HasValue && dialogResult.Value)
        {
            destinationPath = saveFileDialog.FileName;
            return true;
        }

        // Null here matches the MaybeNullWhen(false) contract, so callers must check the return
        // value before using the path.
        destinationPath = null;
        return false;
    }

    /// <summary>
    /// Opens report if user wants to.
    /// </summary>
    /// <param name="reportPath">The report path.</param>
    /// <param name="tryOpenReport">The 'try open report' method.</param>
    private void OpenReportIfUserWantsTo(string reportPath, TryOpenReport tryOpenReport)
    {
        var messageBoxResult = _modalWindowService.ShowMessageBox(
            Strings.ReportCreatedDoYouWantToOpen,
            Strings.Success,
            MessageBoxButton.YesNo,
            MessageBoxImage.Information);

        // The opener is called only after a Yes answer; a No answer or a successful open shows
        // nothing further.
        if (messageBoxResult == MessageBoxResult.Yes && !tryOpenReport(reportPath))
        {
            // Only a false result from the opener reaches the user as an error box; exceptions
            // thrown by the opener are not caught here.
            ShowErrorBox(Strings.UnableToOpenExternalProgram);
        }
    }

    /// <summary>
    /// Shows the error box.
    /// </summary>
    /// <param name="error">The error message.</param>
    private void ShowErrorBox(string error)
    {
        // The result is discarded because an OK-only box gives no choice to act on.
        _ = _modalWindowService.ShowMessageBox(
            error,
            Strings.Error,
            MessageBoxButton.OK,
            MessageBoxImage.Error);
    }
}
