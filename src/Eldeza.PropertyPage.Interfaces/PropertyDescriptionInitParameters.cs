/*
 * Mutable bag of settings that PropertyDescriptionBuilder fills and the PropertyDescriptionBase
 * constructor reads. Every member is internal, so only this assembly can fill or read it.
 */
using Eldeza.CommonValueObjects;

namespace Eldeza.PropertyPage.Interfaces;

public sealed class PropertyDescriptionInitParameters
{
    internal PropertyDescriptionInitParameters()
    {
        // Browsable unless the builder says otherwise; all other settings start at their defaults.
        IsBrowsable = true;
    }

    internal string? Watermark { get; set; }

    internal string? CategoryName { get; set; }

    internal string? Description { get; set; }

    internal PropertyOrder? PropertyOrder { get; set; }

    internal bool HasDefaultValue { get; set; }

    internal object? DefaultValue { get; set; }

    internal bool IsValueEditorReadOnly { get; set; }

    internal bool IsBrowsable { get; set; }

    internal IReadOnlyList<IContextMenuItem>? ContextMenuItems { get; set; }

    internal LockState LockState { get; set; }

    internal EvaluationState EvaluationState { get; set; }

    internal RangeValues? RangeValidValues { get; set; }
}
