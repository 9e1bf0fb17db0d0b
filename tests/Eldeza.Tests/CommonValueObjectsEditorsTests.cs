/*
 * Checks how custom enum values become list text, which editor resolvers accept a single value and
 * which accept a list, and how the speed-pressure chart converter turns chart points into pairs.
 * No application is started; every object is built directly.
 */
using System.Collections.Generic;
using System.Text;
using Eldeza.CommonValueObjects;
using Eldeza.CommonValueObjects.Editors;
using Eldeza.CommonValueObjects.Editors.ExpandableObjects;
using Eldeza.CommonValueObjects.Editors.Resolvers;
using Eldeza.Xceed.Wpf.Toolkit.ChartCollectionGridEditor;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CommonValueObjects.Editors: a custom enum value's text (an outdated one named as such, from the folder's resources), which resolver
/// takes a value and which a list of them (the editors implement WPF types and do not load here), and the
/// speed-pressure chart's points as the curve's pairs.
/// </summary>
public sealed class CommonValueObjectsEditorsTests
{
    [Fact]
    public void An_outdated_value_is_named_in_the_list_text()
    {
        var text = new StringBuilder();

        // The first value is added with no leading separator.
        text.AddStringRepresentation(new CustomEnumValue("Steel"), "; ");
        text.AddStringRepresentation(new CustomEnumValue("Tin"), "; ", isOutdated: true);

        // The separator appears only between the values, and the outdated value is written in its
        // own wording.
        Assert.Equal("Steel; The value Tin is outdated", text.ToString());
    }

    [Fact]
    public void The_check_combo_box_resolver_takes_value_lists_and_the_single_resolver_one_value()
    {
        // The check combo box resolver takes a list but not a single value, and the single-value
        // resolver refuses the list.
        Assert.True(new CustomEnumCheckComboBoxEditorResolver().IsSupport(typeof(List<CustomEnumValue>)));
        Assert.False(new CustomEnumCheckComboBoxEditorResolver().IsSupport(typeof(CustomEnumValue)));
        Assert.False(new CustomEnumEditorResolver().IsSupport(typeof(List<CustomEnumValue>)));
    }

    [Fact]
    public void A_chart_point_valid_on_both_axes_becomes_a_speed_in_metres_per_second_and_a_pressure_in_pascals()
    {
        // Four conversions, one each way for metres per second and for pascals.
        var converter = new SpeedPressurePairCollectionChartConverter(ValueObjectsAccess.MeterPerSecond.FromMeterPerSecond,
            ValueObjectsAccess.MeterPerSecond.ValueInMeterPerSecond, ValueObjectsAccess.Pascal.FromPascal,
            ValueObjectsAccess.Pascal.ValueInPascal);

        // Only the first point is valid on both axes; the second has an invalid speed and the
        // third an invalid pressure.
        var objects = converter.ConvertToCollectionObjects(new[]
        {
            new ValidatablePoint(new ValidatableValue(2.5, true), new ValidatableValue(100, true)),
            new ValidatablePoint(new ValidatableValue(3, false), new ValidatableValue(150, true)),
            new ValidatablePoint(new ValidatableValue(4, true), new ValidatableValue(-1, false))
        });

        var pair = Assert.IsType<SpeedPressurePairCollectionObject>(Assert.Single(objects)).GetValue();
        Assert.Equal(2.5, ValueObjectsAccess.MeterPerSecond.ValueInMeterPerSecond(pair.Speed.MeterPerSecond));
        Assert.Equal(100, ValueObjectsAccess.Pascal.ValueInPascal(pair.Pressure.Pascal));
        // A null input yields an empty collection rather than an exception.
        Assert.Empty(converter.ConvertToCollectionObjects(null));
    }
}
