/*
 * Serializes a nested property mask substring as the text form of its property identity plus the
 * DTOs of its nested substrings. Reading back parses that text into the Guid value argument.
 * FromDto first lets the base converter build the substring, then appends each entry of the DTO's
 * Collection to the result's CollectionItems. The created substring must therefore already hold a
 * CollectionItems list.
 */
namespace Eldeza.TableView.Visualization.Serialization.Dto.Converters;

using System.Collections;
using Core.Container.Attributes;
using Core.Container.LifetimeScopes;
using ExpressionEditor.Visualization.Serialization.Dto.Converters;
using FamiliesExplorer.Interfaces.Entities;
using ModelsRepository.DataProvider;
using ModelsRepository.DataProvider.TypesConverters;
using Substrings;
using Substrings.Creators;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal class
    NestedPropertyMaskSubstringDtoConverter : MaskSubstringDtoConverterBase<NestedPropertyMaskSubstring, Guid,
        NestedPropertyMaskSubstringDto>
{
    public NestedPropertyMaskSubstringDtoConverter(
        IMaskSubstringCreator<Guid, NestedPropertyMaskSubstring> substringCreator) : base(substringCreator)
    {
        Guard.ThrowIf.Argument.IsNull(substringCreator);
    }

    protected override NestedPropertyMaskSubstringDto ToDto(NestedPropertyMaskSubstring objInstance,
        Clipboard.ISerializationContext context)
    {
        Guard.ThrowIf.Argument.IsNull(objInstance);

        var result = new NestedPropertyMaskSubstringDto
        {
            PropertyIdentity = objInstance.PropertyIdentity.ToString()
        };

        // The nested list is set only when there are children, so an instance with none yields a
        // DTO whose NestedSubstrings stays at its default.
        if (objInstance.NestedSubstrings.Count > 0)
        {
            // Each child is serialized through the shared Serialization.Elements entry point with
            // the same context, so children of any substring type are handled.
            result.NestedSubstrings = objInstance.NestedSubstrings.Select(x => Serialization.Elements.ToDto(x, context))
                .ToList();
        }

        return result;
    }

    protected override bool TryExtractValueArgsFromDto(NestedPropertyMaskSubstringDto dtoObject,
        Clipboard.ISerializationContext context, out Guid args)
    {
        Guard.ThrowIf.Argument.IsNull(dtoObject);

        // A missing identity counts as an uninitialized DTO and throws, while text that is present
        // but malformed only makes the method return false.
        if (dtoObject.PropertyIdentity == null)
            throw new DtoWasNotInitException($"{nameof(NestedPropertyMaskSubstringDto)}.PropertyIdentity");

        var propertyIdentityParsed =
            Guid.TryParse(dtoObject.PropertyIdentity, out var propertyIdentity);

        // For example, "abc" fails to parse, so args becomes Guid.Empty and the method returns
        // false.
        if (!propertyIdentityParsed)
        {
            args = Guid.Empty;

            return false;
        }

        args = propertyIdentity;
        return true;
    }

    public override NestedPropertyMaskSubstring FromDto(NestedPropertyMaskSubstringDto? value,
        Clipboard.ISerializationContext context)
    {
        var result = base.FromDto(value, context);

        // value! relies on base.FromDto having accepted the value. Every Collection entry must be
        // an IList, or Cast throws an InvalidCastException while iterating.
        if (value!.Collection != null)
            foreach (var elementCollection in value.Collection.Cast<IList>())
            {
                // Throws if the creator left CollectionItems null, and only once the first entry
                // is reached.
                Guard.ThrowIf.Argument.IsNull(result.CollectionItems);

                result.CollectionItems!.Add(elementCollection);
            }

        return result;
    }
}
