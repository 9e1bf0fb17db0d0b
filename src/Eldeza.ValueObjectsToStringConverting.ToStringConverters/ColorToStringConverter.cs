/*
 * Formats a Color as a localized text with its alpha, blue, green and red channels and a localized
 * yes/no for IsByLayer.
 */
using System.Globalization;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Eldeza.Xceed.DefaultEditors;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ColorToStringConverter : ToStringConverter<Color>
{
    /// <summary>
    /// Static, so one bool converter is shared by every instance of this class.
    /// </summary>
    private static readonly LocalizedBoolConverter BoolConverter = new();

    protected override string ConvertInner(Color color)
    {
        Guard.ThrowIf.Argument.IsNull(color);
        var isByLayer = BoolConverter.Convert(color.IsByLayer, typeof(string), null, CultureInfo.InvariantCulture);
        // The argument order alpha, blue, green, by-layer text, red decides which value fills
        // which placeholder of Strings.ColorValue.
        return Strings.ColorValue(color.Alpha, color.Blue, color.Green, isByLayer, color.Red);
    }
}
