/*
 * Writes values, formulas, dependencies and lock state onto the properties of a predefined family
 * facade, and clears them, with each property picked by a lambda accessor. Every operation first
 * resolves the accessor to a property instance through the injected provider. It then sends the
 * change either to the transient model or to the instance value, as chosen once by the constructor
 * flag. Fluent methods return this setter so calls can be chained; SetSingleProperty instead
 * returns the field id it wrote.
 */
using System;
using System.Linq.Expressions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

internal sealed class FamilyFacadePropertiesSetter<TFacade> :
    FamilyFacadePropertiesSetterBase<TFacade, IFamilyFacadePropertiesSetter<TFacade>>,
    IFamilyFacadePropertiesSetter<TFacade>
    where TFacade : IPredefinedFamilyFacade
{
    private readonly IPropertyInstanceByAccessorProvider<TFacade> _propertyInstanceByAccessorProvider;
    /// <summary>
    /// Fixed for the setter's lifetime; true routes writes and clears to transient values and makes
    /// SetUnlock a no-op.
    /// </summary>
    private readonly bool _writeToTransientModel;

    public FamilyFacadePropertiesSetter(IPropertyInstanceByAccessorProvider<TFacade> propertyInstanceByAccessorProvider, bool writeToTransientModel = false)
    {
        Guard.ThrowIf.Argument.IsNull(propertyInstanceByAccessorProvider);

        _propertyInstanceByAccessorProvider = propertyInstanceByAccessorProvider;
        _writeToTransientModel = writeToTransientModel;
    }

    protected override IFamilyFacadePropertiesSetter<TFacade> This => this;

    public IFamilyFacadePropertiesSetter<TFacade> SetUnlock<TProperty>(Expression<Func<TFacade, TProperty>> accessor, bool isUnlocked)
    {
        Guard.ThrowIf.Argument.IsNull(accessor);

        var propertyInstance = _propertyInstanceByAccessorProvider.GetPropertyInstance(accessor);

        // Lock state has no transient form here, so in transient mode the call returns without
        // changing anything.
        if (!_writeToTransientModel)
        {
            propertyInstance.SetUnlock(isUnlocked);
        }

        return this;
    }

    public IFamilyFacadePropertiesSetter<TFacade> SetProperty<TProperty>(Expression<Func<TFacade, TProperty>> accessor, Func<TProperty, TProperty> valueUpdater)
    {
        Guard.ThrowIf.Argument.IsNull(valueUpdater);
        Guard.ThrowIf.Argument.IsNull(accessor);

        var propertyInstance = _propertyInstanceByAccessorProvider.GetPropertyInstance(accessor);

        // The updater receives the result of evaluating the property now; a null result from the
        // updater throws before anything is written.
        var evaluation = propertyInstance.Evaluate().Value!;
        var newValue = valueUpdater.Invoke(evaluation);
        Guard.ThrowIf.Variable.IsNull(newValue);

        SetValueInternal(propertyInstance, newValue);
        return this;
    }

    /// <summary>
    /// Unlike the fluent methods, this returns the written property's field id, which has the type
    /// taken as a dependent field id or a formula variable by other calls.
    /// </summary>
    public InstanceFieldId SetSingleProperty<TProperty>(Expression<Func<TFacade, TProperty>> accessor, TProperty property)
    {
        Guard.ThrowIf.Argument.IsNull(accessor);
        Guard.ThrowIf.Argument.IsNull(property);

        var propertyInstance = _propertyInstanceByAccessorProvider.GetPropertyInstance(accessor);

        SetValueInternal(propertyInstance, property);
        return propertyInstance.FieldId;
    }

    public IFamilyFacadePropertiesSetter<TFacade> ClearValue<TProperty>(Expression<Func<TFacade, TProperty>> accessor)
    {
        Guard.ThrowIf.Argument.IsNull(accessor);

        var propertyInstance = _propertyInstanceByAccessorProvider.GetPropertyInstance(accessor);

        // Clears the transient value or the instance value, never both.
        if (_writeToTransientModel)
        {
            propertyInstance.ClearTransientValue();
        }
        else
        {
            propertyInstance.ClearInstanceValue();
        }

        return this;
    }

    protected override void SetValueDependentInternal<TProperty>(Expression<Func<TFacade, TProperty>> accessor, InstanceFieldId dependentFieldId)
    {
        Guard.ThrowIf.Argument.IsNull(accessor);

        var propertyInstance = _propertyInstanceByAccessorProvider.GetPropertyInstance(accessor);

        if (_writeToTransientModel)
        {
            // dependentFieldId is passed on as is; the flag only chooses transient or instance
            // storage.
            propertyInstance.SetTransientValueDependent(dependentFieldId);
        }
        else
        {
            propertyInstance.SetValueDependent(dependentFieldId);
        }
    }

    protected override void SetValueFormulaInternal<TProperty>(Expression<Func<TFacade, TProperty>> accessor, ConstantList<InstanceFieldId> variables, string expression)
    {
        // variables is a struct, so it is checked for being initialized, not for null.
        Guard.ThrowIf.Argument.IsStructNotInitialized(variables.IsValid);
        Guard.ThrowIf.Argument.IsNull(expression);
        Guard.ThrowIf.Argument.IsNull(accessor);

        var propertyInstance = _propertyInstanceByAccessorProvider.GetPropertyInstance(accessor);

        if (_writeToTransientModel)
        {
            propertyInstance.SetTransientValueFormula(variables, expression);
        }
        else
        {
            propertyInstance.SetValueFormula(variables, expression);
        }
    }

    protected override void SetValueInternal<TProperty>(Expression<Func<TFacade, TProperty>> accessor, TProperty newValue)
    {
        Guard.ThrowIf.Argument.IsNull(newValue);
        Guard.ThrowIf.Argument.IsNull(accessor);

        var propertyInstance = _propertyInstanceByAccessorProvider.GetPropertyInstance(accessor);
        SetValueInternal(propertyInstance, newValue);
    }

    protected override void TrySetValueInternal<TProperty>(Expression<Func<TFacade, TProperty>> accessor, TProperty newValue, out bool propertySet)
    {
        Guard.ThrowIf.Argument.IsNull(accessor);
        Guard.ThrowIf.Argument.IsNull(newValue);

        var propertyInstance = _propertyInstanceByAccessorProvider.GetPropertyInstance(accessor);

        // A property that is not editable is skipped without an error; the out flag tells the
        // caller whether the write happened.
        if (propertyInstance.IsEditable)
        {
            SetValueInternal(propertyInstance, newValue);
        }

        // IsEditable is read again after the write, not reused from the check above.
        propertySet = propertyInstance.IsEditable;
    }

    private void SetValueInternal<TProperty>(IPropertyInstance<TProperty> propertyInstance, TProperty newValue)
    {
        // Single switch point for plain values: every value write in this class ends here.
        if (_writeToTransientModel)
        {
            propertyInstance.SetTransientValue(newValue);
        }
        else
        {
            propertyInstance.SetValue(newValue);
        }
    }
}
