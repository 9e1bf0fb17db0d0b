using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

/// <summary>
/// Finds the converter of a value type.
/// </summary>
public interface IConcurrentToStringConvertersProvider
{
    /// <summary>
    /// The converter registered or generated for exactly this type.
    /// </summary>
    bool TryGetConverter(Type type, [MaybeNullWhen(false)] out IToStringConverter converter);
}
