using System.Collections.Generic;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.Filtering;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ObjectWithEveryFamily.Filtering;

/// <summary>
/// Matches instances against instance filters (written from the filter contracts of Eldeza.ModelsRepository.BasicData and their
/// callers, Eldeza.TableView.DataProvider and Eldeza.Import.CommandHandlers): an instance passes a list of filters when it passes one of them; a filter
/// when it passes each of its family filters; a family filter that asks for the family when the
/// object has it where the filter's location says and each property filter holds on its values, one
/// that asks for its absence when neither the object nor (for <see cref="AbsenceFamilyLocation.AllLevels"/>)
/// its parents have it. A property filter holds when the field has a value, the object it references
/// passes the filter on referenced objects (if any), and the expression holds for the value.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentInstanceWithEveryFamilyFilter<TCondition, TId> : IConcurrentInstanceWithEveryFamilyFilter<TCondition, TId>
    where TCondition : Eldeza.ModelsRepository.DataProvider.IFilterExpressionCondition
{
    private readonly IConcurrentFilterExpressionEvaluator<TCondition, TId> _expressionEvaluator;

    public ConcurrentInstanceWithEveryFamilyFilter(IConcurrentFilterExpressionEvaluator<TCondition, TId> expressionEvaluator)
    {
        Guard.ThrowIf.Argument.IsNull(expressionEvaluator);

        _expressionEvaluator = expressionEvaluator;
    }

    /// <inheritdoc />
    public bool DoesMatchInstanceFilters<TFilter>(IInstanceWithEveryFamily instance, ConstantList<TFilter> filters, uint? generatedId)
        where TFilter : IInstanceFilter
    {
        Guard.ThrowIf.Argument.IsNull(instance);
        Guard.ThrowIf.Argument.IsStructNotInitialized(filters.IsValid, nameof(filters));

        foreach (var filter in filters)
        {
            if (DoesMatch(instance, filter, generatedId))
            {
                return true;
            }
        }

        return false;
    }

    private bool DoesMatch(IObjectWithEveryFamily objectWithEveryFamily, IInstanceFilter filter, uint? generatedId) =>
        filter.FamilyFilters.All(familyFilter => DoesMatch(objectWithEveryFamily, familyFilter, generatedId));

    private bool DoesMatch(IObjectWithEveryFamily objectWithEveryFamily, IFamilyFilter familyFilter, uint? generatedId)
    {
        if (familyFilter.Condition == FilterByFamilyCondition.NotContains)
        {
            var anyLevel = familyFilter.AbsenceFamilyLocation == AbsenceFamilyLocation.AllLevels;
            return !TryGetFamilyValues(objectWithEveryFamily, familyFilter.FacadeId,
                new FamilyLocationInHierarchy(anyLevel ? FamilyLocation.AnyLevel : FamilyLocation.Self, 0), out _, out _);
        }

        if (!TryGetFamilyValues(objectWithEveryFamily, familyFilter.FacadeId, familyFilter.FamilyLocation, out var owner, out var values))
        {
            return false;
        }

        return familyFilter.PropertyFilters.All(propertyFilter => DoesMatch(owner, values, propertyFilter, generatedId));
    }

    private bool DoesMatch(IObjectWithEveryFamily owner, IPropertyValuesProvider values, IPropertyFilter propertyFilter, uint? generatedId)
    {
        if (!values.TryGetValue(propertyFilter.FieldId, out var value) || value is null)
        {
            return false;
        }

        var withReference = value as ValueWithReferenceObject;
        if (propertyFilter.InstanceFilterByReferencedObject.HasValue &&
            (withReference is null || !withReference.ReferenceObject.TryGet(out var referenced) ||
             !DoesMatch(referenced, propertyFilter.InstanceFilterByReferencedObject.Value, null)))
        {
            return false;
        }

        var propertyValue = withReference is null ? value : withReference.Value;
        return propertyValue is not null &&
               _expressionEvaluator.Evaluate(propertyValue, (IFilterExpression<TCondition>)propertyFilter.GetExpression(), owner, generatedId);
    }

    /// <summary>
    /// The values of the family on the object the location names (Eldeza.ModelsRepository.BasicData's hierarchy walk).
    /// </summary>
    private static bool TryGetFamilyValues(IObjectWithEveryFamily objectWithEveryFamily, FamilyFacadeId facadeId, FamilyLocationInHierarchy location,
        out IObjectWithEveryFamily owner, out IPropertyValuesProvider values)
    {
        if (objectWithEveryFamily.TryFindInHierarchy(location,
                current => current.FamiliesPropertyValuesProvider.TryGetValues(facadeId, out var found) ? found : null,
                out var foundOwner, out var foundValues))
        {
            owner = foundOwner;
            values = foundValues;
            return true;
        }

        owner = objectWithEveryFamily;
        values = null!;
        return false;
    }
}
