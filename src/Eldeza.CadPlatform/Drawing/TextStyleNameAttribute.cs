/*
 * Field attribute that gives a text style name and a text style file name. Both are required: a
 * null for either fails the guard in the constructor.
 */
namespace Eldeza.CadPlatform.Drawing;

[AttributeUsage(AttributeTargets.Field)]
public sealed class TextStyleNameAttribute : Attribute
{
    public TextStyleNameAttribute(String textStyleName, String textStyleFileName)
    {
        Guard.ThrowIf.Argument.IsNull(textStyleName, nameof(textStyleName));
        Guard.ThrowIf.Argument.IsNull(textStyleFileName, nameof(textStyleFileName));

        TextStyleName = textStyleName;
        TextStyleFileName = textStyleFileName;
    }

    public String TextStyleName { get; }
    public String TextStyleFileName { get; }
}
