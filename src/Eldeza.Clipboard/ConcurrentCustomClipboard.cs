using System.Diagnostics.CodeAnalysis;
using Eldeza.Clipboard.Dto;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.Clipboard;

/// <summary>
/// Keeps the last copied value's clipboard form for the project: every paste restores a new value
/// from it through the converter of its dto type.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentCustomClipboard : IConcurrentCustomClipboard
{
    private readonly IReadOnlyList<IClipboardDtoConverter> _converters;
    private readonly object _sync = new();
    private CustomClipboardDto? _dto;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="converters">the clipboard converters of the values that can be copied</param>
    public ConcurrentCustomClipboard(IReadOnlyList<IClipboardDtoConverter> converters)
    {
        Guard.ThrowIf.Argument.IsNull(converters, nameof(converters));

        _converters = converters;
    }

    /// <inheritdoc />
    public bool CanSetData(object value)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));

        return TryGetConverter(converter => converter.ValueType.IsAssignableFrom(value.GetType()), out _);
    }

    /// <inheritdoc />
    public void SetData(object value, ISerializationContext? context)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        if (!TryGetConverter(converter => converter.ValueType.IsAssignableFrom(value.GetType()), out var valueConverter))
        {
            throw new ArgumentException($"No clipboard converter takes {value.GetType().Name}", nameof(value));
        }

        var dto = valueConverter.ToDto(value, context!);
        lock (_sync)
        {
            _dto = dto;
        }
    }

    /// <inheritdoc />
    public bool TryGetDataType([MaybeNullWhen(false)] out Type dataType)
    {
        dataType = TryGetDtoConverter(out _, out var converter) ? converter.ValueType : null;
        return dataType != null;
    }

    /// <inheritdoc />
    public bool TryGetData(ISerializationContext context, [MaybeNullWhen(false)] out object data)
    {
        Guard.ThrowIf.Argument.IsNull(context, nameof(context));
        if (!TryGetDtoConverter(out var dto, out var converter))
        {
            data = null;
            return false;
        }

        return converter.TryFromDto(dto, context, out data);
    }

    /// <summary>
    /// The dto the clipboard holds and the converter of its type.
    /// </summary>
    private bool TryGetDtoConverter([MaybeNullWhen(false)] out CustomClipboardDto dto, [MaybeNullWhen(false)] out IClipboardDtoConverter converter)
    {
        lock (_sync)
        {
            dto = _dto;
        }

        var dtoType = dto?.GetType();
        converter = null;
        return dto != null && TryGetConverter(candidate => candidate.DtoType == dtoType, out converter);
    }

    private bool TryGetConverter(Func<IClipboardDtoConverter, bool> predicate, [MaybeNullWhen(false)] out IClipboardDtoConverter converter)
    {
        converter = _converters.FirstOrDefault(predicate);
        return converter != null;
    }
}
