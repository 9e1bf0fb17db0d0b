/*
 * Supplies the property grid with a numeric up-down editor for pressure. The editor itself holds a
 * plain nullable double. PressureToDoubleConverter maps between the pressure value object and that
 * number, and PressureToStringConverter builds the tooltip text.
 */
using Eldeza.Xceed.Wpf.Toolkit.NumericUpDown.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using System.Windows.Data;
using ValueObjectsPressure = Prisarix.Common.ValueObjects.Common.Pressure;

namespace Eldeza.CommonValueObjects.Editors;

public sealed class PressureUpDownEditor : UpDownEditor<DoubleUpDown, double?>
{
    protected override DoubleUpDown CreateEditor()
    {
        // Range and starting value come from the Pressure value object's MinValue, MaxValue and
        // Default, each passed through ValueObjectsAccess.Pascal.ValueInPascal. The format shows
        // at most three decimals and shows zero as "0", so 101325.12345 displays as 101325.123.
        var pressureEditor = new PropertyGridEditorDoubleUpDown
        {
            Minimum = ValueObjectsAccess.Pascal.ValueInPascal(ValueObjectsPressure.MinValue.Pascal),
            Maximum = ValueObjectsAccess.Pascal.ValueInPascal(ValueObjectsPressure.MaxValue.Pascal),
            DefaultValue = ValueObjectsAccess.Pascal.ValueInPascal(ValueObjectsPressure.Default.Pascal),
            FormatString = "0.###;-0.###;0",
            Unit = global::Eldeza.ValueObjectsFormat.Resources.Strings.Pa
        };
        return pressureEditor;
    }

    protected override IValueConverter CreateValueConverter()
    {
        return new PressureToDoubleConverter();
    }

    protected override IValueConverter CreateTooltipConverter()
    {
        return new PressureToStringConverter();
    }
}
