/*
 * Builds per-rule Remove and Duplicate commands that can always execute and, when run, pass the
 * rule item given at creation to delegates supplied to the constructor.
 */
using System;
using Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItems;
using Eldeza.Windows.Input;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel;

internal sealed class JointElementSelectionRuleCommandFactory : IJointElementSelectionRuleCommandFactory
{
    private readonly Action<JointElementSelectionRuleItem> _duplicate;
    private readonly Action<JointElementSelectionRuleItem> _remove;

    public JointElementSelectionRuleCommandFactory(
        Action<JointElementSelectionRuleItem> duplicate,
        Action<JointElementSelectionRuleItem> remove)
    {
        Guard.ThrowIf.Argument.IsNull(remove);
        Guard.ThrowIf.Argument.IsNull(duplicate);

        _duplicate = duplicate;
        _remove = remove;
    }

    public RelayCommand CreateRemoveCommand(JointElementSelectionRuleItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // The item is captured here, so the command ignores its execution parameter.
        return new RelayCommand(_ => true, _ => _remove(item));
    }

    public RelayCommand CreateDuplicateCommand(JointElementSelectionRuleItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // Whatever happens on duplicate is decided by the delegate supplied at construction.
        return new RelayCommand(_ => true, _ => _duplicate(item));
    }
}
