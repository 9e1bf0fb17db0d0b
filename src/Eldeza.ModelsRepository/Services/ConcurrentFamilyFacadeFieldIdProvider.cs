/*
 * Maps a lambda that reads a facade property to that property's field id. Each public method
 * strips an optional conversion from the lambda body, takes the property it reads, and wraps the
 * `PropertyId` of the attribute found on that property in a `DataValueFieldId`. The three public
 * methods differ only in their facade constraint and in which attribute they look for. The class
 * holds no state.
 */
using System.Linq.Expressions;
using System.Reflection;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Services;

/// <summary>
/// Gives the field id of a facade property: the property id its <see cref="FamilyPropertyAttribute"/>
/// (custom facades: <see cref="CustomFamilyPropertyAttribute"/>) declares.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentFamilyFacadeFieldIdProvider : IConcurrentFamilyFacadeFieldIdProvider
{
    /// <inheritdoc />
    public DataValueFieldId FromPredefinedFacade<TFacade, TProperty>(Expression<Func<TFacade, TProperty>> accessor)
        where TFacade : IPredefinedFamilyFacade =>
        new(GetPropertyAttribute<FamilyPropertyAttribute>(accessor).PropertyId);

    /// <inheritdoc />
    public DataValueFieldId FromMultipleFacade<TFacade, TProperty>(Expression<Func<TFacade, TProperty>> accessor)
        where TFacade : IMultipleFamilyFacade =>
        new(GetPropertyAttribute<FamilyPropertyAttribute>(accessor).PropertyId);

    /// <inheritdoc />
    public DataValueFieldId FromCustomFacade<TFacade, TProperty>(Expression<Func<TFacade, TProperty>> accessor)
        where TFacade : ICustomFamilyFacade =>
        new(GetPropertyAttribute<CustomFamilyPropertyAttribute>(accessor).PropertyId);

    private static TAttribute GetPropertyAttribute<TAttribute>(LambdaExpression accessor)
        where TAttribute : Attribute
    {
        ThrowIf.Argument.IsNull(accessor, nameof(accessor));
        // A Convert node appears when the lambda's result type differs from the property type, as
        // with f => f.IntProperty passed as Func<TFacade, object>. Only one such layer is removed.
        var body = accessor.Body is UnaryExpression { NodeType: ExpressionType.Convert } convert ? convert.Operand : accessor.Body;
        // Field reads, method calls and nested conversions fail here. A chain such as f => f.A.B
        // passes, and its attribute is read from B, the last property.
        if (body is not MemberExpression { Member: PropertyInfo property })
        {
            throw new ArgumentException("The accessor should read a facade property", nameof(accessor));
        }

        // A property without the requested attribute throws `ArgumentException` naming both the
        // property and the attribute type.
        return property.GetCustomAttribute<TAttribute>()
               ?? throw new ArgumentException($"{property.Name} has no {typeof(TAttribute).Name}", nameof(accessor));
    }
}
