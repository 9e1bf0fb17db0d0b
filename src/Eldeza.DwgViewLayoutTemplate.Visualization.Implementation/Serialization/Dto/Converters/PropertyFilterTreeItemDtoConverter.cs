/*
 * Converts property filter tree items to and from their DTOs for the clipboard through the shared
 * template DTO converter. Reading an item back requires a PropertyFilterDeserializationContext
 * that names the family filter item that will be its parent, plus the family facades data,
 * mirroring the family and instance filter converters one level down.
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
/// The constructor takes the parent first, unlike the family filter context, which takes the
/// facades data first.
/// </summary>
internal sealed class PropertyFilterDeserializationContext : ISerializationContext
{
    public PropertyFilterDeserializationContext(FamilyFilterTreeItemBase parent, IActualFamilyFacadesData familyFacadesData)
    {
        Guard.ThrowIf.Argument.IsNull(familyFacadesData);
        Guard.ThrowIf.Argument.IsNull(parent);

        Parent = parent;
        FamilyFacadesData = familyFacadesData;
    }

    public IActualFamilyFacadesData FamilyFacadesData { get; }

    public FamilyFilterTreeItemBase Parent { get; }
}

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class PropertyFilterTreeItemDtoConverter
    : ClipboardDtoConverterBase<PropertyFilterTreeItem, PropertyFilterTreeItemDto>
{
    private readonly IDwgViewTemplateDtoConverter _dtoConverter;

    public PropertyFilterTreeItemDtoConverter(IDwgViewTemplateDtoConverter dtoConverter)
    {
        Guard.ThrowIf.Argument.IsNull(dtoConverter);

        _dtoConverter = dtoConverter;
    }

    /// <summary>
    /// The context argument plays no part in serializing.
    /// </summary>
    public override PropertyFilterTreeItemDto ToDto(PropertyFilterTreeItem value, ISerializationContext context)
    {
        Guard.ThrowIf.Argument.IsNull(value);

        return _dtoConverter.ToPropertyFilterDto(value);
    }

    public override bool TryFromDto(
        PropertyFilterTreeItemDto dto,
        ISerializationContext context,
        [MaybeNullWhen(false)] out PropertyFilterTreeItem value)
    {
        Guard.ThrowIf.Argument.IsNull(dto);

        // Returns false with a default value for any other context or null, so callers must supply
        // this one to get an item.
        if (context is not PropertyFilterDeserializationContext typedContext)
        {
            value = default;
            return false;
        }

        return _dtoConverter.TryGetPropertyFilterFromDto(
            dto, 
            typedContext.FamilyFacadesData,
            typedContext.Parent,
            out value);
    }
}
