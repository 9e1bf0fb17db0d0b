/*
 * Fixed snapshot of a configuration's changed and error flags, together with the action that saves
 * it. TrySave runs the action only for a changed state without errors: (true, false) invokes it
 * and returns true, while (true, true) or (false, false) returns false without invoking it. The
 * flags never change after a save.
 */
using System;

namespace Eldeza.TemplateConfigurationTreeView;

public sealed class TemplateConfigurationState : ITemplateConfigurationState
{
    private readonly Action _saveAction;

    public TemplateConfigurationState(bool isChanged, bool hasError, Action saveAction)
    {
        Guard.ThrowIf.Argument.IsNull(saveAction);

        IsChanged = isChanged;
        HasError = hasError;

        _saveAction = saveAction;
    }

    public bool IsChanged { get; }

    public bool HasError { get; }

    public bool TrySave()
    {
        if (IsChanged is false || HasError)
        {
            return false;
        }

        _saveAction.Invoke();
        return true;
    }
}
