/*
 * Supplies the property grid with a numeric up-down editor for PrincipalAngle values. The editor
 * holds a plain nullable double. PrincipalAngleToDoubleConverter maps between the value object and
 * that number, and PrincipalAngleToStringConverter builds the tooltip.
 */
using Eldeza.Xceed.Wpf.Toolkit.NumericUpDown.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using PrincipalAngleVO = Prisarix.Common.ValueObjects.Common.PrincipalAngle;

namespace Eldeza.CommonValueObjects.Editors;

public sealed class PrincipalAngleUpDownEditor : UpDownEditor<DoubleUpDown, double?>
{
    protected override DoubleUpDown CreateEditor()
    {
        // Bounds and default are PrincipalAngle MinValue, MaxValue and Default passed through
        // ValueInDegree, the same conversion PrincipalAngleToDoubleConverter applies, so editor
        // limits and bound values share one scale. At most three decimals show, so 45.12345 reads
        // 45.123.
        var principalAngleEditor = new PropertyGridEditorDoubleUpDown
        {
            Minimum = ValueObjectsAccess.Radian.ValueInDegree(PrincipalAngleVO.MinValue.Radian),
            Maximum = ValueObjectsAccess.Radian.ValueInDegree(PrincipalAngleVO.MaxValue.Radian),
            DefaultValue = ValueObjectsAccess.Radian.ValueInDegree(PrincipalAngleVO.Default.Radian),
            FormatString = "0.###;-0.###;0",
            Unit = "°"
        };

        return principalAngleEditor;
    }

    protected override global::System.Windows.Data.IValueConverter CreateValueConverter()
    {
        return new PrincipalAngleToDoubleConverter();
    }

    protected override global::System.Windows.Data.IValueConverter CreateTooltipConverter()
    {
        return new PrincipalAngleToStringConverter();
    }
}
