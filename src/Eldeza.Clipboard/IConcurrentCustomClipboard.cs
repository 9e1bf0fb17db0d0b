using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Clipboard;

/// <summary>
/// The program's own clipboard: a value goes on it in its clipboard form (the dto its converter
/// gives) and comes back restored in the context of the paste.
/// </summary>
public interface IConcurrentCustomClipboard
{
    /// <summary>
    /// True when a clipboard converter takes values of the type of <paramref name="value"/>.
    /// </summary>
    bool CanSetData(object value);

    /// <summary>
    /// Puts <paramref name="value"/> on the clipboard in its clipboard form, in place of what it held.
    /// </summary>
    void SetData(object value, ISerializationContext? context);

    /// <summary>
    /// The type of the value the clipboard holds; false when it holds none.
    /// </summary>
    bool TryGetDataType([MaybeNullWhen(false)] out Type dataType);

    /// <summary>
    /// Restores the value the clipboard holds in <paramref name="context"/>; false when it holds none
    /// or the value cannot be restored there.
    /// </summary>
    bool TryGetData(ISerializationContext context, [MaybeNullWhen(false)] out object data);
}
