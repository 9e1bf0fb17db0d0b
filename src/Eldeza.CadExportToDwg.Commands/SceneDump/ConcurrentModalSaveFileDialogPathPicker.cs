/*
 * Asks the user for a save path through a WinForms SaveFileDialog, which IModalWindowService shows
 * modally on an owner window. A path is returned only when the dialog result is exactly true.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Prisarix.Common.Guard;

namespace Eldeza.CadExportToDwg.Commands.SceneDump;

[InstancePerMatchingLifetimeScope(typeof (IProjectLifetimeTag))]
[Localizable(false)]
internal sealed class ConcurrentModalSaveFileDialogPathPicker : IConcurrentFilePathPicker
{
    private readonly IModalWindowService _modalWindowService;

    public ConcurrentModalSaveFileDialogPathPicker(IModalWindowService modalWindowService)
    {
        ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));

        _modalWindowService = modalWindowService;
    }

    public bool TryGetSavePath(string filter, [MaybeNullWhen(false)] out string path)
    {
        ThrowIf.Argument.IsNull(filter, nameof(filter));

        using (var dialog = new SaveFileDialog
        {
            Filter = filter,
            AddExtension = true,
        })
        {
            var result = _modalWindowService.ShowDialogOnOwner(dialog);
            // A null result counts as a cancel, just like false.
            if (result != true)
            {
                path = null;
                return false;
            }

            path = dialog.FileName;
            return true;
        }
    }
}
