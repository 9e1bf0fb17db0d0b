/*
 * Converts property mask substrings to and from PropertyMaskSubstringDto by their family field
 * identifier, using an identifier converter taken from the type definition schema. Extraction
 * ignores the context; the base class's mask context checks decide whether the created substring
 * is normal or an error.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.TableView.Visualization.Substrings;
using Eldeza.TableView.Visualization.Substrings.Creators;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Clipboard;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.TableView.Visualization.Serialization.Dto.Converters
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class PropertyMaskSubstringDtoConverter : MaskSubstringDtoConverterBase<PropertyMaskSubstring, FamilyFieldIdInHierarchy, PropertyMaskSubstringDto>
    {
        /// <summary>
        /// One identifier converter per instance, used both to write and to read the identifier.
        /// </summary>
        private readonly IDtoConverter<FamilyFieldIdInHierarchy, DtoFamilyFieldIdentifier> _familyIdConverter;

        public PropertyMaskSubstringDtoConverter(IConcurrentTypeDefinitionSchema typeDefinitionSchema, IMaskSubstringCreator<FamilyFieldIdInHierarchy, PropertyMaskSubstring> substringCreator)
            : base(substringCreator)
        {
            Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
            Guard.ThrowIf.Argument.IsNull(substringCreator, nameof(substringCreator));

            _familyIdConverter = typeDefinitionSchema.GetDtoConverterOrThrow<FamilyFieldIdInHierarchy, DtoFamilyFieldIdentifier>();
        }

        protected override PropertyMaskSubstringDto ToDto(PropertyMaskSubstring objInstance, ISerializationContext context)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));

            return new PropertyMaskSubstringDto()
            {
                ValueTypeFullName = ValueTypeFullName,
                FamilyFieldIdentifier = _familyIdConverter.ToDto(objInstance.FamilyFieldIdInHierarchy),
            };
        }

        protected override bool TryExtractValueArgsFromDto(PropertyMaskSubstringDto dtoObject, ISerializationContext context, out FamilyFieldIdInHierarchy args)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

            // A DTO whose identifier is null throws DtoWasNotInitException instead of returning
            // false, so it never reaches the creator.
            if (dtoObject.FamilyFieldIdentifier == null)
                throw new DtoWasNotInitException("PropertyMaskSubstringDto.FamilyFieldIdentifier");

            // Once converted, the identifier is handed unchanged to the base class as the creator
            // argument.
            args = _familyIdConverter.FromDto(dtoObject.FamilyFieldIdentifier);

            return true;
        }
    }
}
