/*
 * Fluent builder that collects settings into one mutable init-parameter object, then creates the
 * description through the supplied factory and attaches the requested bindings. Each With method
 * returns the same builder, so calls chain, and a later call for the same setting overwrites the
 * earlier one. Binding methods only queue actions. Build runs them after the factory call, and
 * each action subscribes a handler on a source description. Whenever the source raises its change
 * event, that handler copies the source's state into the built description.
 */
using Eldeza.CommonValueObjects;
using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.Interfaces;

public sealed class PropertyDescriptionBuilder<TPropertyDescription>
    where TPropertyDescription : PropertyDescriptionBase
{
    /// <summary>
    /// Every Build call on this builder uses this same object, so settings made after one Build
    /// affect the next.
    /// </summary>
    private readonly PropertyDescriptionInitParameters _initParameters;
    private readonly Func<PropertyDescriptionInitParameters, TPropertyDescription> _factory;
    /// <summary>
    /// There is one list per bound state. Build applies them in field order: lock, evaluation,
    /// watermark, read-only, browsable.
    /// </summary>
    private readonly List<Action<TPropertyDescription>> _withLockStateChangedActions = new();
    private readonly List<Action<TPropertyDescription>> _withEvaluationStateChangedActions = new();
    private readonly List<Action<TPropertyDescription>> _withWatermarkChangedActions = new();
    private readonly List<Action<TPropertyDescription>> _withIsReadOnlyChangedActions = new();
    private readonly List<Action<TPropertyDescription>> _withIsBrowsableChangedActions = new();

    internal PropertyDescriptionBuilder(Func<PropertyDescriptionInitParameters, TPropertyDescription> factory)
    {
        Guard.ThrowIf.Argument.IsNull(factory, nameof(factory));
        _factory = factory;
        // Starts with IsBrowsable true and every other setting at its default.
        _initParameters = new PropertyDescriptionInitParameters();
    }

    public PropertyDescriptionBuilder<TPropertyDescription> WithWatermark(string? watermark)
    {
        _initParameters.Watermark = watermark;
        return this;
    }

    public PropertyDescriptionBuilder<TPropertyDescription> WithCategoryName(string? categoryName)
    {
        _initParameters.CategoryName = categoryName;
        return this;
    }

    public PropertyDescriptionBuilder<TPropertyDescription> WithDescription(string? description)
    {
        _initParameters.Description = description;
        return this;
    }
    
    public PropertyDescriptionBuilder<TPropertyDescription> WithPropertyOrder(PropertyOrder? propertyOrder)
    {
        _initParameters.PropertyOrder = propertyOrder;
        return this;
    }
    
    public PropertyDescriptionBuilder<TPropertyDescription> WithDefaultValue(bool hasDefaultValue, object? defaultValue)
    {
        _initParameters.HasDefaultValue = hasDefaultValue;
        _initParameters.DefaultValue = defaultValue;
        return this;
    }

    public PropertyDescriptionBuilder<TPropertyDescription> WithLockState(LockState lockState)
    {
        _initParameters.LockState = lockState;
        return this;
    }

    public PropertyDescriptionBuilder<TPropertyDescription> WithEvaluationState(EvaluationState evaluationState)
    {
        _initParameters.EvaluationState = evaluationState;
        return this;
    }

    public PropertyDescriptionBuilder<TPropertyDescription> WithContextMenu(IReadOnlyList<IContextMenuItem>? contextMenu)
    {
        _initParameters.ContextMenuItems = contextMenu;
        return this;
    }

    public PropertyDescriptionBuilder<TPropertyDescription> WithValueEditorReadonlyState(bool isValueEditorReadOnly)
    {
        _initParameters.IsValueEditorReadOnly = isValueEditorReadOnly;
        return this;
    }

    public PropertyDescriptionBuilder<TPropertyDescription> WithBrowsableState(bool isBrowsable)
    {
        _initParameters.IsBrowsable = isBrowsable;
        return this;
    }

    public PropertyDescriptionBuilder<TPropertyDescription> WithLockStateBinding(IPropertyDescription source)
    {
        Guard.ThrowIf.Argument.IsNull(source, nameof(source));
        // The handler keeps the built description reachable from the source. Only later changes
        // are copied; the source's current lock state is not read at build time.
        _withLockStateChangedActions.Add(p => source.LockStateChanged += (_, _) => p.LockState = source.LockState);

        return this;
    }

    public PropertyDescriptionBuilder<TPropertyDescription> WithWatermarkBinding(IPropertyDescription source)
    {
        Guard.ThrowIf.Argument.IsNull(source, nameof(source));
        // The target's setter skips the event when the copied watermark equals its current one.
        _withWatermarkChangedActions.Add(p => source.WatermarkChanged += (_, _) => p.Watermark = source.Watermark);

        return this;
    }

    public PropertyDescriptionBuilder<TPropertyDescription> WithIsReadOnlyBinding(IPropertyDescription source)
    {
        Guard.ThrowIf.Argument.IsNull(source, nameof(source));
        _withIsReadOnlyChangedActions.Add(p => source.IsValueEditorReadOnlyChanged += (_, _) => p.IsValueEditorReadOnly = source.IsValueEditorReadOnly);

        return this;
    }

    public PropertyDescriptionBuilder<TPropertyDescription> WithIsBrowsableBinding(IPropertyDescription source)
    {
        Guard.ThrowIf.Argument.IsNull(source, nameof(source));
        _withIsBrowsableChangedActions.Add(p => source.IsBrowsableChanged += (_, _) => p.IsBrowsable = source.IsBrowsable);

        return this;
    }

    public PropertyDescriptionBuilder<TPropertyDescription> WithEvaluationStateBinding(IPropertyDescription source)
    {
        Guard.ThrowIf.Argument.IsNull(source, nameof(source));
        _withEvaluationStateChangedActions.Add(p => source.EvaluationStateChanged += (_, _) => p.EvaluationState = source.EvaluationState);

        return this;
    }

    /// <summary>
    /// Both lock overloads add to the same list, so a single-source and a multi-source binding can
    /// be combined and both stay active.
    /// </summary>
    public PropertyDescriptionBuilder<TPropertyDescription> WithLockStateBinding(IReadOnlyList<IPropertyDescription> sources)
    {
        Guard.ThrowIf.Argument.IsNull(sources, nameof(sources));

        // Every source gets a handler. When any source changes, the target takes that source's
        // state if all sources now agree, and Mixed otherwise. Example: sources A and B are both
        // in state S; A changes to T, so they differ and the target becomes Mixed; B then changes
        // to T and the target becomes T. An empty list subscribes nothing.
        _withLockStateChangedActions.Add(p =>
        {
            foreach (var source in sources)
            {
                source.LockStateChanged += (_, _) =>
                {
                    p.LockState = sources.All(w => w.LockState == source.LockState)
                        ? source.LockState
                        : LockState.Mixed;
                };
            }
        });

        return this;
    }

    public PropertyDescriptionBuilder<TPropertyDescription> WithRangeValidValues(RangeValues? rangeValidValues)
    {
        _initParameters.RangeValidValues = rangeValidValues;
        return this;
    }

    public TPropertyDescription Build()
    {
        // The factory receives the live parameter object, and the bindings attach only after
        // construction, so the state set by the base constructor comes from the With settings
        // alone.
        var propertyDescription = _factory(_initParameters);
        // Calling Build again runs every queued action again, so each source gets another handler
        // for the new description.
        foreach (var action in _withLockStateChangedActions)
        {
            action(propertyDescription);
        }

        foreach (var action in _withEvaluationStateChangedActions)
        {
            action(propertyDescription);
        }

        foreach (var action in _withWatermarkChangedActions)
        {
            action(propertyDescription);
        }

        foreach (var action in _withIsReadOnlyChangedActions)
        {
            action(propertyDescription);
        }

        foreach (var action in _withIsBrowsableChangedActions)
        {
            action(propertyDescription);
        }

        return propertyDescription;
    }
}
