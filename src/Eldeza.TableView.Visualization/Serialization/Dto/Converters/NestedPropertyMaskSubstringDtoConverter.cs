/*
 * Converts nested property mask substrings to and from NestedPropertyMaskSubstringDto, storing
 * only the nested family field identifier through a converter obtained from the type definition
 * schema. Extraction here does not use the mask context: any DTO with an identifier yields args,
 * and the base class then decides between a normal and an error substring.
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
    internal sealed class NestedPropertyMaskSubstringDtoConverter : MaskSubstringDtoConverterBase<NestedPropertyMaskSubstring, NestedFamilyFieldIdInHierarchy, NestedPropertyMaskSubstringDto>
    {
        /// <summary>
        /// Resolved once in the constructor from the schema and reused for writing and for reading.
        /// </summary>
        private readonly IDtoConverter<NestedFamilyFieldIdInHierarchy, DtoNestedFamilyFieldIdentifier> _familyIdConverter;

        public NestedPropertyMaskSubstringDtoConverter(IConcurrentTypeDefinitionSchema typeDefinitionSchema, IMaskSubstringCreator<NestedFamilyFieldIdInHierarchy, NestedPropertyMaskSubstring> substringCreator)
            : base(substringCreator)
        {
            Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
            Guard.ThrowIf.Argument.IsNull(substringCreator, nameof(substringCreator));

            _familyIdConverter = typeDefinitionSchema.GetDtoConverterOrThrow<NestedFamilyFieldIdInHierarchy, DtoNestedFamilyFieldIdentifier>();
        }

        protected override NestedPropertyMaskSubstringDto ToDto(NestedPropertyMaskSubstring objInstance, ISerializationContext context)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));

            return new NestedPropertyMaskSubstringDto()
            {
                ValueTypeFullName = ValueTypeFullName,
                NestedFamilyFieldIdentifier = _familyIdConverter.ToDto(objInstance.NestedFamilyFieldIdentifier),
            };
        }

        protected override bool TryExtractValueArgsFromDto(NestedPropertyMaskSubstringDto dtoObject, ISerializationContext context, out NestedFamilyFieldIdInHierarchy args)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

            // A null identifier is treated as an incompletely populated DTO and throws, rather
            // than producing an error substring.
            if (dtoObject.NestedFamilyFieldIdentifier == null)
                throw new DtoWasNotInitException("NestedPropertyMaskSubstringDto.NestedFamilyFieldIdentifier");

            // Returns true whenever the identifier converts; anything thrown inside FromDto
            // propagates to the caller.
            args = _familyIdConverter.FromDto(dtoObject.NestedFamilyFieldIdentifier);

            return true;
        }
    }
}
