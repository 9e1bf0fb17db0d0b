/*
 * A TypeConverter that shows a DbFixture as its ShortName; any other value goes to the base
 * converter.
 */
using System.ComponentModel;

namespace Prisarix.PipingDB.Valves;

public sealed class FixtureToShortNameConverter : TypeConverter
{
	/// <summary>
	/// String is accepted as a target in any context; other targets are left to the base.
	/// </summary>
	public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType)
	{
		if (destinationType == typeof(string)) return true;
		else return base.CanConvertTo(context, destinationType);
	}

	public override object? ConvertTo(ITypeDescriptorContext? context, System.Globalization.CultureInfo? culture, object? value, Type? destinationType)
	{
		// A fixture returns ShortName for any destinationType.
		if (value is not DbFixture fixture)
			return base.ConvertTo(context, culture, value, destinationType);
		else return fixture.ShortName;
	}
}
