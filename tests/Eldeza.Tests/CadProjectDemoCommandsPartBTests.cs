using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.CadProjectDemo.Commands.Leaders.QueryDialog;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 209's second half (Layers, Tables, Leaders, ViewReferences, ...): the rules its commands rest on.
/// </summary>
public sealed class CadProjectDemoCommandsPartBTests
{
    [Fact]
    public void Leader_templates_free_on_the_view_come_first_numbers_in_names_by_value_and_the_dialog_preselects_the_first_free_one()
    {
        var items = new List<LeaderTemplateDialogItem> { Item("Text_10.cnw", false), Item("Used.cnw", true), Item("text_2.cnw", false) };

        items.Sort(new LeaderTemplateDialogItemComparer());
        var dialog = new Dialog(items);
        var allInUse = new Dialog([Item("A", true), Item("B", true)]);

        Assert.Equal(["text_2.cnw", "Text_10.cnw", "Used.cnw"], items.Select(item => item.Name));
        Assert.Equal((items[0], false), (dialog.SelectedItem, dialog.IsEveryItemInUse));
        Assert.Equal((null, true), (allInUse.SelectedItem, allInUse.IsEveryItemInUse));
    }

    [Fact]
    public void A_clicked_item_is_selected_and_closes_the_dialog_a_click_on_anything_else_changes_nothing()
    {
        var items = new List<LeaderTemplateDialogItem> { Item("A", false), Item("B", true) };
        var dialog = new Dialog(items);
        var closed = 0;
        dialog.ItemSelected += () => closed++;

        dialog.ItemClickedCommand.Execute("not an item");
        Assert.Equal((items[0], 0), (dialog.SelectedItem, closed));

        dialog.ItemClickedCommand.Execute(items[1]);
        Assert.Equal((items[1], 1), (dialog.SelectedItem, closed));
    }

    private static LeaderTemplateDialogItem Item(string name, bool inUse) =>
        new(name, new ViewId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))), inUse, ConstantList<Eldeza.Editor.Basic.Events.Leaders.InstanceMatchingLeaderTemplate>.Empty);

    /// <summary>
    /// The dialog's view model with its two texts, as the leader template selection dialog's.
    /// </summary>
    private sealed class Dialog(List<LeaderTemplateDialogItem> items) : AddingLeaderByTemplateQueryDialogViewModel<LeaderTemplateDialogItem>(items)
    {
        public override string WindowTitle => "Select";

        public override string AllAreInUseText => "All in use";
    }
}
