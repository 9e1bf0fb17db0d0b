/*
 * Converts a new-line mask substring to and from its DTO, which holds no data. ToDto returns an
 * empty DTO, and extraction always succeeds with a null Entity as the value argument.
 */
namespace Eldeza.TableView.Visualization.Serialization.Dto.Converters;

using Core.Container.Attributes;
using Core.Container.LifetimeScopes;
using ExpressionEditor.Visualization.Serialization.Dto;
using ExpressionEditor.Visualization.Serialization.Dto.Converters;
using ExpressionEditor.Visualization.Substring;
using FamiliesExplorer.Interfaces.Entities;
using Substrings.Creators;
using Substrings;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal class NewLineMaskSubstringDtoConverter : MaskSubstringDtoConverterBase<Substrings.NewLineMaskSubstring, Entity?,
    NewLineMaskSubstringDto>
{
    public NewLineMaskSubstringDtoConverter(
        IMaskSubstringCreator<Entity?, Substrings.NewLineMaskSubstring> substringCreator) : base(substringCreator)
    {
        Guard.ThrowIf.Argument.IsNull(substringCreator);
    }

    protected override NewLineMaskSubstringDto ToDto(Substrings.NewLineMaskSubstring objInstance,
        Clipboard.ISerializationContext context)
    {
        Guard.ThrowIf.Argument.IsNull(objInstance);

        var result = new NewLineMaskSubstringDto();

        return result;
    }

    protected override bool TryExtractValueArgsFromDto(NewLineMaskSubstringDto dtoObject,
        Clipboard.ISerializationContext context, out Entity? args)
    {
        Guard.ThrowIf.Argument.IsNull(dtoObject);

        // Nothing in the DTO identifies an entity, so the argument is null and success is reported
        // unconditionally.
        args = null;

        return true;
    }
}
