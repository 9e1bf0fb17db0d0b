/*
 * Extension methods that set or clear one property of a product instance's transient predefined
 * family. The setter skips the write when the current value already matches. Both methods first
 * resolve the property instance through a shared helper. It fetches the transient family even if
 * it is not attached and builds a property provider for it from the factory. Changes then go
 * through the family's editable facade.
 */
namespace Eldeza.Import.CommandHandlers;

using System.Linq.Expressions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;

internal static class FamilyFacadePropertiesSetterExtensions
{
    public static void SetTransientPropertyIfDifferent<TFacade, TProperty>(
        this IProductInstance instance,
        IConcurrentPropertyInstanceByAccessorProviderFactory propertyInstanceProviderFactory,
        Expression<Func<TFacade, TProperty>> accessor,
        TProperty value)
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
        where TProperty : IEquatable<TProperty>
    {
        Guard.ThrowIf.Argument.IsNull(propertyInstanceProviderFactory);
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(accessor);
        Guard.ThrowIf.Argument.IsNull(instance);

        var propertyInstance = GetPropertyInstanceEvenIfNotAttached(
            instance,
            propertyInstanceProviderFactory,
            accessor);

        // Evaluates the current value so an unchanged value causes no write.
        var propertyInstanceValue = propertyInstance.AsProperty<TProperty>().Evaluate();

        // A value computed in an error state is never taken as equal, so the write happens even if
        // it matches. For example, a stored 5 with state CalculationError is overwritten by 5,
        // while a successfully evaluated 5 returns early.
        if (propertyInstanceValue.EvaluationState is not (PropertyEvaluationState.CyclicDependency or PropertyEvaluationState.CalculationError
                or PropertyEvaluationState.DependenciesMissing or PropertyEvaluationState.IndirectDependenciesMissing) &&
            propertyInstanceValue.Value.Equals(value))
        {
            return;
        }

        // Written through the family's editable facade, which holds the value until the family is attached.
        instance.GetTransientFamilyEvenIfNotAttached<TFacade>().EditableFacade().SetProperty(accessor, _ => value);
    }

    public static void ClearTransientPropertyIfSet<TFacade, TProperty>(
        this IProductInstance instance,
        IConcurrentPropertyInstanceByAccessorProviderFactory propertyInstanceProviderFactory,
        Expression<Func<TFacade, TProperty>> accessor)
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        Guard.ThrowIf.Argument.IsNull(propertyInstanceProviderFactory);
        Guard.ThrowIf.Argument.IsNull(accessor);
        Guard.ThrowIf.Argument.IsNull(instance);

        var propertyInstance = GetPropertyInstanceEvenIfNotAttached(
            instance,
            propertyInstanceProviderFactory,
            accessor);

        // A property still at its default has nothing to clear, so the facade is left untouched.
        if (propertyInstance.IsDefault)
        {
            return;
        }

        instance.GetTransientFamilyEvenIfNotAttached<TFacade>().EditableFacade().ClearValue(accessor);
    }

    private static IPropertyInstance<TProperty> GetPropertyInstanceEvenIfNotAttached<TFacade, TProperty>(
        IProductInstance instance,
        IConcurrentPropertyInstanceByAccessorProviderFactory propertyInstanceProviderFactory,
        Expression<Func<TFacade, TProperty>> accessor)
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        var family = instance
            .GetTransientFamilyEvenIfNotAttached<TFacade>()
            .AsRepositoryObject();

        // A new provider is created on every call; nothing is cached between calls.
        return propertyInstanceProviderFactory
            .Create<TFacade>(family, null)
            .GetPropertyInstance(accessor);
    }
}
