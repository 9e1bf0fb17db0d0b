/*
 * Converts a counter mask substring to and from its DTO without carrying any data. ToDto produces
 * an empty DTO, and reading one back always succeeds with a null range as the value argument.
 */
namespace Eldeza.TableView.Visualization.Serialization.Dto.Converters;

using Core.Container.Attributes;
using Core.Container.LifetimeScopes;
using ExpressionEditor.Visualization.Serialization.Dto;
using ExpressionEditor.Visualization.Serialization.Dto.Converters;
using ExpressionEditor.Visualization.Substring;
using Substrings.Creators;
using Substrings;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal class CounterMaskSubstringDtoConverter : MaskSubstringDtoConverterBase<CounterMaskSubstring, Range<long>?,
    CounterMaskSubstringDto>
{
    public CounterMaskSubstringDtoConverter(IMaskSubstringCreator<Range<long>?, CounterMaskSubstring> substringCreator)
        : base(substringCreator)
    {
        Guard.ThrowIf.Argument.IsNull(substringCreator);
    }

    protected override CounterMaskSubstringDto ToDto(CounterMaskSubstring objInstance,
        Clipboard.ISerializationContext context)
    {
        Guard.ThrowIf.Argument.IsNull(objInstance);

        var result = new CounterMaskSubstringDto();

        return result;
    }

    protected override bool TryExtractValueArgsFromDto(CounterMaskSubstringDto dtoObject,
        Clipboard.ISerializationContext context, out Range<long>? args)
    {
        Guard.ThrowIf.Argument.IsNull(dtoObject);

        // The DTO stores no range, so the argument is null and the method still reports success;
        // any range on the instance is not written out or read back.
        args = null;

        return true;
    }
}
