using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate;

/// <summary>
/// Writes a property of an instance's transient family (its current level, its building), whether or not the family is
/// attached to the instance yet, and only when the value changes.
/// </summary>
internal static class ProductInstanceTransientPropertyExtensions
{
    /// <summary>
    /// Sets the value through the transient family's editable facade (which holds it until the family is attached) unless
    /// the property already evaluates to it.
    /// </summary>
    public static void SetTransientPropertyIfDifferent<TFacade, TValue>(this IProductInstance instance,
        IConcurrentPropertyInstanceByAccessorProviderFactory propertyInstanceProviderFactory, Expression<Func<TFacade, TValue>> accessor, TValue value)
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        Guard.ThrowIf.Argument.IsNull(value);

        var property = GetPropertyInstance(instance, propertyInstanceProviderFactory, accessor);
        if (!EqualityComparer<TValue>.Default.Equals(property.Evaluate().Value, value))
        {
            instance.GetTransientFamilyEvenIfNotAttached<TFacade>().EditableFacade().SetProperty(accessor, _ => value);
        }
    }

    /// <summary>
    /// Clears the instance's own value of the property, if it has one.
    /// </summary>
    public static void ClearTransientPropertyIfSet<TFacade, TValue>(this IProductInstance instance,
        IConcurrentPropertyInstanceByAccessorProviderFactory propertyInstanceProviderFactory, Expression<Func<TFacade, TValue>> accessor)
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        var property = GetPropertyInstance(instance, propertyInstanceProviderFactory, accessor);
        if (property.TryGetInstanceValue(out _))
        {
            instance.GetTransientFamilyEvenIfNotAttached<TFacade>().EditableFacade().ClearValue(accessor);
        }
    }

    private static IPropertyInstance<TValue> GetPropertyInstance<TFacade, TValue>(IProductInstance instance,
        IConcurrentPropertyInstanceByAccessorProviderFactory propertyInstanceProviderFactory, Expression<Func<TFacade, TValue>> accessor)
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        Guard.ThrowIf.Argument.IsNull(instance);
        Guard.ThrowIf.Argument.IsNull(propertyInstanceProviderFactory);
        Guard.ThrowIf.Argument.IsNull(accessor);

        var family = instance.GetTransientFamilyEvenIfNotAttached<TFacade>().AsRepositoryObject();
        return propertyInstanceProviderFactory.Create<TFacade>(family, new HashSet<DataFieldId>()).GetPropertyInstance(accessor);
    }
}
