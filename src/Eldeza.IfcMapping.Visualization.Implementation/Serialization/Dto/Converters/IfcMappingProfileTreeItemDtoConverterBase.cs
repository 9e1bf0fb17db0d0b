/*
 * Adapts the clipboard converter contract to IFC mapping profile tree items. The public ToDto and
 * TryFromDto are sealed, and subclasses supply only the two abstract hooks. Writing ignores the
 * serialization context. Reading needs an IfcMappingProfileDeserializationContext, from which it
 * passes on the family facades data and the parent the restored item will belong to.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Clipboard;
using Eldeza.Clipboard.Dto;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.IfcMapping.Visualization.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters;

internal abstract class IfcMappingProfileTreeItemDtoConverterBase<TValue, TDto> : ClipboardDtoConverterBase<TValue, TDto>
	where TValue : class where TDto : CustomClipboardDto
{
	protected IfcMappingProfileTreeItemDtoConverterBase(IIfcMappingProfileDtoConverter dtoConverter)
	{
		Guard.ThrowIf.Argument.IsNull(dtoConverter);

		DtoConverter = dtoConverter;
	}

	protected IIfcMappingProfileDtoConverter DtoConverter { get; }

	protected abstract TDto ConvertToDto(TValue value);

	protected abstract bool TryConvertFromDto(TDto dto, IActualFamilyFacadesData familyFacadesData,
		IIfcMappingProfileTreeItem parent, [MaybeNullWhen(false)] out TValue value);

	public sealed override TDto ToDto(TValue value, ISerializationContext context)
	{
		Guard.ThrowIf.Argument.IsNull(value);

		return ConvertToDto(value);
	}

	public sealed override bool TryFromDto(TDto dto, ISerializationContext context,
		[MaybeNullWhen(false)] out TValue value)
	{
		Guard.ThrowIf.Argument.IsNull(dto);

		// Any other context type, including a null context, returns false with a default value
		// instead of throwing. A DTO read outside a profile deserialization is therefore simply
		// not restored.
		if (context is not IfcMappingProfileDeserializationContext ifcMappingDeserializationContext)
		{
			value = default;
			return false;
		}

		return TryConvertFromDto(dto, ifcMappingDeserializationContext.FamilyFacadesData,
			ifcMappingDeserializationContext.Parent, out value);
	}
}
