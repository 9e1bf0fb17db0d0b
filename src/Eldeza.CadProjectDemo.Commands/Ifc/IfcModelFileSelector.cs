/*
 * Lets the user pick an .ifc file in a WinForms open dialog and returns it as an IfcModelFilePath.
 * A FileOk handler rejects over-long paths while the dialog is still open, so the user can choose
 * again. Cancelling the dialog, or choosing a path that IfcModelFilePath cannot accept, yields
 * false.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

using Eldeza.Core.Wpf;
using Eldeza.ImportToProject.Visualization;
using Eldeza.IfcImport.Primitives;
using Eldeza.Utils;

using Prisarix.Common;

using WinForms = System.Windows.Forms;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

internal sealed class IfcModelFileSelector : IIfcModelFileSelector
{
    private readonly IModalWindowService _modalWindowService;

    /// <summary>
    /// Initializes a new instance of the <see cref="IfcModelFileSelector"/> class.
    /// </summary>
    /// <param name="modalWindowService">Service for displaying modal windows</param>
    /// <exception cref="GuardException">Thrown when any parameter is <see langword="null"/></exception>
    public IfcModelFileSelector(IModalWindowService modalWindowService)
    {
        Guard.ThrowIf.Argument.IsNull(modalWindowService);

        _modalWindowService = modalWindowService;
    }

    /// <inheritdoc />
    public bool TrySelectFile([MaybeNullWhen(false)] out IfcModelFilePath filePath)
    {
        using var dialog = new WinForms.OpenFileDialog();

        // In WinForms filter syntax, the text before the bar is shown to the user and the pattern
        // after it limits the listing to *.ifc files.
        dialog.Filter = $"{Resources.Strings.IfcFilesFilter} (*.ifc)|*.ifc";
        dialog.CheckFileExists = true;
        dialog.FileOk += NotifyAndCancelFileSelectionIfPathIsTooLong;

        if (_modalWindowService.ShowDialogOnOwner(dialog) != true)
        {
            filePath = null;

            return false;
        }

        // Even after a confirmed dialog, the result depends on whether TryCreate accepts the
        // chosen name.
        return IfcModelFilePath.TryCreate(dialog.FileName, out filePath);
    }

    private void NotifyAndCancelFileSelectionIfPathIsTooLong(object sender, CancelEventArgs args)
    {
        if (sender is not WinForms.OpenFileDialog openFileDialog)
        {
            return;
        }

        if (!LongPathManager.IsPathTooLong(openFileDialog.FileName))
        {
            return;
        }

        _modalWindowService.ShowMessageBox(
            CommonFileUtils.Resources.Strings.SelectedFilePathIsTooLong,
            Resources.Strings.Error,
            MessageBoxButton.OK,
            MessageBoxImage.Error);

        // Cancelling FileOk keeps the open dialog on screen instead of letting it close with this
        // path.
        args.Cancel = true;
    }
}
