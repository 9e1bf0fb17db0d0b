using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Cloning.Data;

/// <summary>
/// Named settings handed through one cloning pass; extensions store and read their own values
/// under their own keys.
/// </summary>
public sealed class CloningParameters
{
    private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();

    /// <summary>
    /// Stores the value under the key, replacing the value stored before.
    /// </summary>
    public void SetParameter<T>(string key, T value)
        where T : class
    {
        Guard.ThrowIf.Argument.IsNull(key, nameof(key));
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));

        _parameters[key] = value;
    }

    /// <summary>
    /// Gets the value stored under the key when it is of the asked type.
    /// </summary>
    public bool TryGetParameter<T>(string key, [MaybeNullWhen(false)] out T value)
        where T : class
    {
        Guard.ThrowIf.Argument.IsNull(key, nameof(key));

        value = _parameters.TryGetValue(key, out var stored) ? stored as T : null;
        return value != null;
    }
}
