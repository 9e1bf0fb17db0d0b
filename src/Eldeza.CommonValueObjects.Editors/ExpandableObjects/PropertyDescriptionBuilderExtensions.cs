/*
 * Copies the settings of an existing property description onto a new builder and builds the
 * result. A converted description therefore carries the same watermark, category, description,
 * order, default value, read-only, lock, evaluation and browsable state and context menu as the
 * source.
 */
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects;

internal static class PropertyDescriptionBuilderExtensions
{
    public static IPropertyDescription SetAndBuildPropertyDescription<TPropertyDescription>(
        this PropertyDescriptionBuilder<TPropertyDescription> builder,
        IPropertyDescription propertyDescription)
        where TPropertyDescription : PropertyDescriptionBase
    {
        Guard.ThrowIf.Argument.IsNull(builder, nameof(builder));
        Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));

        var contextMenuItems = propertyDescription.ContextMenuItems;

        // The plain With calls set starting values. The binding calls receive the source
        // description itself, not a copy of its values. Build is the last call and produces the
        // finished description.
        return builder
            .WithWatermark(propertyDescription.Watermark)
            .WithCategoryName(propertyDescription.CategoryName)
            .WithDescription(propertyDescription.Description)
            .WithPropertyOrder(propertyDescription.PropertyOrder)
            .WithDefaultValue(propertyDescription.HasDefaultValue, propertyDescription.DefaultValue)
            .WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
            .WithLockState(propertyDescription.LockState)
            .WithEvaluationState(propertyDescription.EvaluationState)
            .WithBrowsableState(propertyDescription.IsBrowsable)
            .WithContextMenu(contextMenuItems)
            .WithLockStateBinding(propertyDescription)
            .WithEvaluationStateBinding(propertyDescription)
            .WithWatermarkBinding(propertyDescription)
            .WithIsReadOnlyBinding(propertyDescription)
            .WithIsBrowsableBinding(propertyDescription)
            .Build();
    }
}
