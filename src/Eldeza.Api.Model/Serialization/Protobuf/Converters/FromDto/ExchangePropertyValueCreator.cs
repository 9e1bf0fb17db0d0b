/*
 * Builds ExchangePropertyValue<T> instances when T is only known as a runtime Type. Create looks
 * up a compiled delegate for the value type in a static dictionary while holding a lock, building
 * the delegate through CreationFactory the first time that type is seen. It then calls the
 * delegate outside the lock. CreationFactory finds the (description, T) constructor, public or
 * non-public, and compiles an expression that casts the object value to T and calls that
 * constructor, so reflection runs once per type rather than once per value.
 */
using Eldeza.Api.Model.Properties;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Extensions;

namespace Eldeza.Api.Model.Serialization.Protobuf.Converters.FromDto;

/// <summary>
/// Fast, cached creation of <see cref="ExchangePropertyValue{TValue}"/> instances whose <c>TValue</c> is
/// not statically known at the call site (because property type metadata lives in
/// <see cref="IExchangePropertyDescription.PropertyType"/> rather than in code).
/// </summary>
[NamingScheme(NamingScheme.PascalCase)]
internal static class ExchangePropertyValueCreator
{
    /// <summary>
    /// One compiled constructor delegate per value type, shared by all callers; entries are never
    /// removed.
    /// </summary>
    private static readonly Dictionary<Type, Func<IExchangePropertyDescription, object, IExchangePropertyValue>> Factories = new();

    public static IExchangePropertyValue Create(IExchangePropertyDescription description, object value, Type valueType)
    {
        Guard.ThrowIf.Argument.IsNull(valueType);
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(description);

        Func<IExchangePropertyDescription, object, IExchangePropertyValue> factory;
        // Dictionary is not thread-safe, so the lookup and any first-time build happen under this
        // lock, while the delegate call itself runs unlocked.
        lock (Factories)
        {
            factory = Factories.GetOrAdd(valueType, CreationFactory);
        }
        return factory(description, value);
    }

    private static Func<IExchangePropertyDescription, object, IExchangePropertyValue> CreationFactory(Type valueType)
    {
        var constructorInfo = typeof(ExchangePropertyValue<>)
            .MakeGenericType(valueType)
            .GetConstructor(
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic,
                null,
                new[] { typeof(IExchangePropertyDescription), valueType },
                null);

        var descriptionParam = System.Linq.Expressions.Expression.Parameter(typeof(IExchangePropertyDescription), "desc");
        var valueParam       = System.Linq.Expressions.Expression.Parameter(typeof(object), "value");

        // Expression.Convert unboxes value types and casts reference types, so a value that is not
        // a valueType throws InvalidCastException when the delegate runs.
        var expression = System.Linq.Expressions.Expression.Lambda<Func<IExchangePropertyDescription, object, IExchangePropertyValue>>(
            System.Linq.Expressions.Expression.New(constructorInfo!, descriptionParam, System.Linq.Expressions.Expression.Convert(valueParam, valueType)),
            descriptionParam, valueParam);

        return expression.Compile();
    }
}
