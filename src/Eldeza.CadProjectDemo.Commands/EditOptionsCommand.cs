/*
 * Modal command that opens the custom option editor. Each run creates a nested async lifetime from
 * the injected one and builds the editor view model through a factory bound to that lifetime. The
 * window, which also gets the user data manager, is shown modally, and the nested lifetime is
 * disposed asynchronously once the dialog returns. The command's environment and document
 * arguments play no part in this flow.
 */
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands;
using Eldeza.Container;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.Core.Wpf;
using Eldeza.CustomOption.Editor.ViewModels;
using Eldeza.CustomOption.Editor;
using Prisarix.CadInterop.Commands;
using Eldeza.CadPlatform;
using Guard;
using Eldeza.Infrastructure.Model.UserData;
using Prisarix.CadInterop.Objects.Primitives;
using System;
using System.Threading.Tasks;

namespace Eldeza.CadProjectDemo.Commands;

[ProjectCadCommand("ELDEZA_COMMON", "Eldeza_EditOptions", typeof(EditOptionsCommandDescriptionProvider), ModalCadCommandType.Modal)]
public sealed class EditOptionsCommand : IProjectCommand
{
    private readonly IAsyncLifetime _lifetime;
    private readonly IFactory<IConcurrentFamilyEditorViewModel> _optionEditorViewModelFactory;
    private readonly IModalWindowService _modalWindowService;
    private readonly IConcurrentUserDataManager _userDataManager;

    public EditOptionsCommand(IAsyncLifetime lifetime, IModalWindowService modalWindowService, IFactory<IConcurrentFamilyEditorViewModel> optionEditorViewModelFactory, IConcurrentUserDataManager userDataManager)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(optionEditorViewModelFactory);
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(userDataManager);

        _lifetime = lifetime;
        _modalWindowService = modalWindowService;
        _optionEditorViewModelFactory = optionEditorViewModelFactory;
        _userDataManager = userDataManager;
    }

    public async CadTask InvokeAsync(CadCommandEnvironmentProvider commandEnvironment, CadDocumentCookie currentDocument)
    {
        // A fresh nested lifetime per run gives each dialog's view model its own scope, separate
        // from any earlier invocation.
        IAsyncNestedLifetime nestedLifetime = _lifetime.CreateAsyncLifetime();
        // The await using block disposes the nested lifetime when it exits, also if building or
        // showing the window throws; ConfigureAwait(false) lets that disposal finish without
        // returning to the calling context, and no code follows it.
        await using (nestedLifetime.ConfigureAwait(false))
        {
            var window = new EditCustomOptionWindow(_optionEditorViewModelFactory.Create(nestedLifetime), _userDataManager);

            // The call blocks until the dialog closes, so the view model's lifetime spans the
            // whole time the window is open; the dialog result is not used.
            _modalWindowService.ShowDialogOnOwner(window);
        }
    }
}
