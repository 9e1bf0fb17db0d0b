/*
 * View model for the add-leader-by-template dialog. It exposes a title, the items and the selected
 * item, a click command, an all-in-use flag with its text, and an event raised when an item is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Eldeza.CadProjectDemo.Commands.Leaders.QueryDialog;

public interface IAddingLeaderByTemplateQueryDialogViewModel
{
    string WindowTitle { get; }
    string AllAreInUseText { get; }
    ICommand ItemClickedCommand { get; }

    bool IsEveryItemInUse { get; }
    event Action ItemSelected;
    IReadOnlyList<IAddingLeaderByTemplateDialogItem> Items { get; }
    IAddingLeaderByTemplateDialogItem SelectedItem { get; set; }
}
