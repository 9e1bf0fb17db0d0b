namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

/// <summary>
/// Turns values of one type into their display text.
/// </summary>
public interface IToStringConverter
{
    /// <summary>
    /// The type of the values this converter takes.
    /// </summary>
    Type Type { get; }

    /// <summary>
    /// The display text of the value.
    /// </summary>
    string Convert(object @object);
}
