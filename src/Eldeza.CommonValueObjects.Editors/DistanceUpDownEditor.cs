/*
 * Property grid editor for Distance, edited as a plain number of millimeters with a mm unit label
 * and converters between Distance and that number.
 */
using Eldeza.Xceed.Wpf.Toolkit.NumericUpDown.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ValueObjectsFormat.Resources;
using System.Windows.Data;

namespace Eldeza.CommonValueObjects.Editors
{
    public sealed class DistanceUpDownEditor : UpDownEditor<DoubleUpDown, double?>
	{
		protected override DoubleUpDown CreateEditor()
		{
			// The bounds and default are the Distance limits converted to millimeters, so the
			// control's range matches the value type. The format shows up to three decimals, for
			// example 12.34567 as "12.346", -0.5 as "-0.5" and zero as "0".
			PropertyGridEditorDoubleUpDown editor = new PropertyGridEditorDoubleUpDown()
			{
				Minimum = ValueObjectsAccess.Meter.ValueInMillimeter(Distance.MinValue.Meter),
				Maximum = ValueObjectsAccess.Meter.ValueInMillimeter(Distance.MaxValue.Meter),
				DefaultValue = ValueObjectsAccess.Meter.ValueInMillimeter(Distance.Default.Meter),
				FormatString = "0.###;-0.###;0",
				Unit = Strings.Mm
			};
			return editor;
		}

		protected override IValueConverter CreateValueConverter()
		{
			return new DistanceToDoubleConverter();
		}

		protected override IValueConverter CreateTooltipConverter()
		{
			return new DistanceToStringConverter();
		}
	}
}
