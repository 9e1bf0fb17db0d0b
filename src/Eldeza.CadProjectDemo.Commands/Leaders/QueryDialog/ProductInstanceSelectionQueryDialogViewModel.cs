/*
 * Dialog view model for choosing a product instance; it passes the sorted list to the base class
 * and supplies the title and all-in-use text.
 */
using System;
using System.Collections.Generic;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands.Leaders.QueryDialog;

internal sealed class ProductInstanceSelectionQueryDialogViewModel : AddingLeaderByTemplateQueryDialogViewModel<ProductInstanceDialogItem>
{
    public ProductInstanceSelectionQueryDialogViewModel(List<ProductInstanceDialogItem> sortedItemList) : base(sortedItemList)
    {
        // This null check runs after the base constructor has already received the list.
        Guard.ThrowIf.Argument.IsNull(sortedItemList);
    }

    public override string WindowTitle => Strings.SelectProductInstanceDialogTitle;

    public override String AllAreInUseText => Strings.LeaderIsAttachedToAllObjects;
}
