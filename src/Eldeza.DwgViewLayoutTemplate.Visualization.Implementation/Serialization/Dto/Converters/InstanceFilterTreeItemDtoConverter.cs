/*
 * Converts instance filter tree items to and from their DTOs for the clipboard, delegating both
 * directions to the shared template DTO converter. Rebuilding depends on an
 * InstanceFilterDeserializationContext, whose parent is any template tree item rather than a
 * concrete filter type, together with the family facades data, both passed on unchanged.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Clipboard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.Clipboard.Dto;
using Prisarix.Common;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters;

/// <summary>
/// Holds the facades data and the parent handed to the converter when an instance filter is read
/// back; the constructor rejects either one being null.
/// </summary>
internal sealed class InstanceFilterDeserializationContext : ISerializationContext
{
    public InstanceFilterDeserializationContext(
        IActualFamilyFacadesData familyFacadesData,
        IDwgViewTemplateTreeItem parent)
    {
        Guard.ThrowIf.Argument.IsNull(familyFacadesData);
        Guard.ThrowIf.Argument.IsNull(parent);

        Parent = parent;
        FamilyFacadesData = familyFacadesData;
    }

    public IActualFamilyFacadesData FamilyFacadesData { get; }

    public IDwgViewTemplateTreeItem Parent { get; }
}

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class InstanceFilterTreeItemDtoConverter : ClipboardDtoConverterBase<InstanceFilterTreeItem, InstanceFilterTreeItemDto>
{
    private readonly IDwgViewTemplateDtoConverter _dtoConverter;

    public InstanceFilterTreeItemDtoConverter(IDwgViewTemplateDtoConverter dtoConverter)
    {
        Guard.ThrowIf.Argument.IsNull(dtoConverter);

        _dtoConverter = dtoConverter;
    }

    /// <summary>
    /// Ignores the context; only a null item is rejected before delegating.
    /// </summary>
    public override InstanceFilterTreeItemDto ToDto(InstanceFilterTreeItem value, ISerializationContext context)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        return _dtoConverter.ToInstanceFilterDto(value);
    }

    public override bool TryFromDto(
        InstanceFilterTreeItemDto dto,
        ISerializationContext context,
        [MaybeNullWhen(false)] out InstanceFilterTreeItem value)
    {
        Guard.ThrowIf.Argument.IsNull(dto);

        // A missing or mismatched context returns false and a default value, leaving the decision
        // to the caller rather than throwing.
        if (context is not InstanceFilterDeserializationContext typedContext)
        {
            value = default;
            return false;
        }

        return _dtoConverter.TryGetInstanceFilterFromDto(
            dto,
            typedContext.FamilyFacadesData,
            typedContext.Parent,
            out value);
    }
}
