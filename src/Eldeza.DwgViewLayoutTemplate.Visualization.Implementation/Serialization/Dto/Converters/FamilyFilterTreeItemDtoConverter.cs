/*
 * Converts family filter tree items to and from their DTOs for the clipboard by handing each call
 * to the shared template DTO converter. Serializing needs only the item, while rebuilding needs a
 * FamilyFilterDeserializationContext that supplies the family facades data and the instance filter
 * item that becomes the parent.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Clipboard;
using Eldeza.Clipboard.Dto;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Prisarix.Common;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters;

/// <summary>
/// Carries what rebuilding a family filter needs beyond the DTO; the constructor rejects a null
/// parent or null facades data.
/// </summary>
internal sealed class FamilyFilterDeserializationContext : ISerializationContext
{
    public FamilyFilterDeserializationContext(IActualFamilyFacadesData familyFacadesData, InstanceFilterTreeItem parent)
    {
        Guard.ThrowIf.Argument.IsNull(parent);
        Guard.ThrowIf.Argument.IsNull(familyFacadesData);

        FamilyFacadesData = familyFacadesData;
        Parent = parent;
    }

    public IActualFamilyFacadesData FamilyFacadesData { get; }

    public InstanceFilterTreeItem Parent { get; }
}

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class FamilyFilterTreeItemDtoConverter : ClipboardDtoConverterBase<FamilyFilterTreeItemBase, FamilyFilterTreeItemDto>
{
    private readonly IDwgViewTemplateDtoConverter _dtoConverter;

    public FamilyFilterTreeItemDtoConverter(IDwgViewTemplateDtoConverter dtoConverter)
    {
        Guard.ThrowIf.Argument.IsNull(dtoConverter);

        _dtoConverter = dtoConverter;
    }

    /// <summary>
    /// The context is not used, since the item alone is enough to produce the DTO.
    /// </summary>
    public override FamilyFilterTreeItemDto ToDto(FamilyFilterTreeItemBase value, ISerializationContext context)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        return _dtoConverter.ToFamilyFilterDto(value);
    }

    public override bool TryFromDto(
        FamilyFilterTreeItemDto dto, 
        ISerializationContext context,
        [MaybeNullWhen(false)] out FamilyFilterTreeItemBase value)
    {
        Guard.ThrowIf.Argument.IsNull(dto);

        // Any other context type, including null, yields false with a default value instead of an
        // exception, so callers must pass this context to get an item back.
        if (context is not FamilyFilterDeserializationContext typedContext)
        {
            value = default;
            return false;
        }

        return _dtoConverter.TryGetFamilyFilterFromDto(
            dto,
            typedContext.FamilyFacadesData,
            typedContext.Parent,
            out value);
    }
}
