using System.Collections.Generic;
using System.Text;
using Eldeza.CommonValueObjects;
using Eldeza.CommonValueObjects.Editors;
using Eldeza.CommonValueObjects.Editors.Resolvers;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 215: a custom enum value's text (an outdated one named as such, from the folder's resources) and which resolver
/// takes a value and which a list of them (the editors implement WPF types and do not load here).
/// </summary>
public sealed class CommonValueObjectsEditorsTests
{
    [Fact]
    public void An_outdated_value_is_named_in_the_list_text()
    {
        var text = new StringBuilder();

        text.AddStringRepresentation(new CustomEnumValue("Steel"), "; ");
        text.AddStringRepresentation(new CustomEnumValue("Tin"), "; ", isOutdated: true);

        Assert.Equal("Steel; The value Tin is outdated", text.ToString());
    }

    [Fact]
    public void The_check_combo_box_resolver_takes_value_lists_and_the_single_resolver_one_value()
    {
        Assert.True(new CustomEnumCheckComboBoxEditorResolver().IsSupport(typeof(List<CustomEnumValue>)));
        Assert.False(new CustomEnumCheckComboBoxEditorResolver().IsSupport(typeof(CustomEnumValue)));
        Assert.False(new CustomEnumEditorResolver().IsSupport(typeof(List<CustomEnumValue>)));
    }
}
