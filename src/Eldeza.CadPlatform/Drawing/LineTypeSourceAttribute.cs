/*
 * Field attribute that pairs a LineTypeSource with a non-null name. Its constructor is internal,
 * so only this assembly can apply it.
 */
namespace Eldeza.CadPlatform.Drawing;

[AttributeUsage(AttributeTargets.Field)]
public sealed class LineTypeSourceAttribute: Attribute
{
    internal LineTypeSourceAttribute(LineTypeSource lineTypeSource, String name)
    {
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));

        LineTypeSource = lineTypeSource;
        Name = name;
    }
    public LineTypeSource LineTypeSource { get; }
    public String Name { get; }
}
