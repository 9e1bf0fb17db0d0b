/*
 * Contract for a creator that reports whether it handles a view model and builds its control.
 */
using System.Windows.Controls;
using Eldeza.Settings.Representation;

namespace Eldeza.Settings.ControlFactory.ControlCreators;

internal interface IConcurrentSettingsControlCreator
{
    bool CanCreateControlFor(ISettingsTreeBranchViewModel viewModel);

    UserControl CreateControl(ISettingsTreeBranchViewModel viewModel);
}
