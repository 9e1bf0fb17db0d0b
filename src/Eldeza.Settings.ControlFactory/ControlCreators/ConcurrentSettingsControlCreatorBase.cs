/*
 * Derives a creator's matching and casting from one type parameter. CanCreateControlFor accepts a
 * view model only when it is a TSettingsViewModel. The public CreateControl casts to that type and
 * calls the typed override. Because the factory uses Single, no two creators' types may both match
 * one view model.
 */
using System.Windows.Controls;
using Eldeza.Settings.Representation;

namespace Eldeza.Settings.ControlFactory.ControlCreators;

internal abstract class ConcurrentSettingsControlCreatorBase<TSettingsViewModel>
    : IConcurrentSettingsControlCreator
    where TSettingsViewModel : ISettingsTreeBranchViewModel
{
    protected abstract UserControl CreateControl(TSettingsViewModel viewModel);

    #region Implementation of IConcurrentSettingsControlCreator

    public bool CanCreateControlFor(ISettingsTreeBranchViewModel viewModel)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel);

        return viewModel is TSettingsViewModel;
    }

    public UserControl CreateControl(ISettingsTreeBranchViewModel viewModel)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel);

        // The cast throws InvalidCastException if CanCreateControlFor would have returned false.
        return CreateControl((TSettingsViewModel)viewModel);
    }

    #endregion
}
