using System;
using Eldeza.CustomOption.Editor.UserData;
using Eldeza.CustomOption.Editor.ViewModels;
using Eldeza.CustomOption.Editor.ViewsSettings;
using Eldeza.Infrastructure.Model.UserData;

namespace Eldeza.CustomOption.Editor;

/// <summary>
/// The custom options editor: the options to choose from, a new one to create, and the chosen option's property list,
/// whose layout is read from the user's data on opening and kept there on closing.
/// </summary>
public sealed partial class EditCustomOptionWindow
{
    private readonly IConcurrentFamilyEditorViewModel _viewModel;
    private readonly IConcurrentUserDataManager _userDataManager;

    public EditCustomOptionWindow(IConcurrentFamilyEditorViewModel viewModel, IConcurrentUserDataManager userDataManager)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel);
        Guard.ThrowIf.Argument.IsNull(userDataManager);

        _viewModel = viewModel;
        _userDataManager = userDataManager;
        viewModel.FamilyViewModel.Settings = userDataManager.GetPropertyListEditorControlSettings() ?? new PropertyListEditorControlSettings();

        InitializeComponent();

        DataContext = viewModel;
        Closed += OnClosed;
    }

    private void OnClosed(object? sender, EventArgs e) =>
        _userDataManager.SetPropertyListEditorControlSettings(_viewModel.FamilyViewModel.Settings);
}
