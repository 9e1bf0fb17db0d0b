/*
 * Turns family description DTOs into a read-only dictionary keyed by family Guid. Each property
 * description is rebuilt as ExchangePropertyDescription<T>, with T resolved from the DTO's
 * type-name string. Convert walks families and their properties in DTO order.
 * CreatePropertyDescriptionInternal resolves the type and fetches a compiled constructor delegate,
 * calling BuildDescriptionFactory only the first time a type is seen. Both caches are static,
 * shared by every instance, and only touched under the lock on TypeCache.
 */
using Eldeza.Api.Model.Identifiers;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Extensions;

namespace Eldeza.Api.Model.Serialization.Protobuf.Converters.FromDto;

[NamingScheme(NamingScheme.PascalCase)]
internal sealed class FamilyDescriptionFromDtoConverter
{
    /// <summary>
    /// Used only as expression parameter names, which affect debugging display and not behaviour.
    /// </summary>
    private const string IdParamName          = "id";
    private const string NameParamName        = "name";
    private const string CategoryParamName    = "category";
    private const string ClarificationParamName = "clarification";
    private const string RangeParamName       = "range";

    // Caches the compiled factories per (TPropertyValue) type so we avoid building lambda expressions for every property.
    private static readonly Dictionary<Type, CreatePropertyDescription> DescriptionFactories = new();

    // Cache type-name resolution so we only pay the string-based Type.GetType lookup once per distinct property type.
    private static readonly Dictionary<string, Type> TypeCache = new();

    /// <summary>
    /// Matches the five-argument constructor of ExchangePropertyDescription&lt;T&gt; that
    /// BuildDescriptionFactory looks up.
    /// </summary>
    private delegate IExchangePropertyDescriptionInternal CreatePropertyDescription(
        string id, string name, string category, string clarification, List<string> rangeValidValues);

    public ConstantDictionary<Guid, IExchangeFamilyDescription> Convert(List<Dto.FamilyDescriptionDto> familyDescriptionDtos)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescriptionDtos);

        // The builder is sized to the family count, since each DTO adds one entry.
        var builder = ConstantDictionary.CreateBuilder<Guid, IExchangeFamilyDescription>(familyDescriptionDtos.Count);
        foreach (var familyDescriptionDto in familyDescriptionDtos)
        {
            // The property list keeps the DTO's property order.
            var propertyDescriptions = new List<IExchangePropertyDescriptionInternal>();
            foreach (var propertyDescriptionDto in familyDescriptionDto.PropertyDescriptions)
            {
                var propertyDescription = CreatePropertyDescriptionInternal(propertyDescriptionDto);
                propertyDescriptions.Add(propertyDescription);
            }

            // The family id is rebuilt as EldezaFamilyId from the DTO's Guid.
            var familyDescription = new ExchangeFamilyDescription(
                new EldezaFamilyId(familyDescriptionDto.Id),
                familyDescriptionDto.Name,
                propertyDescriptions);

            // Keyed by the DTO's raw Guid, the same value wrapped into EldezaFamilyId above.
            builder[familyDescriptionDto.Id] = familyDescription;
        }
        return builder.MoveToConstant();
    }

    private IExchangePropertyDescriptionInternal CreatePropertyDescriptionInternal(Dto.PropertyDescriptionDto propertyDescriptionDto)
    {
        CreatePropertyDescription factory;
        // A single lock covers both TypeCache and DescriptionFactories, so the two caches stay
        // consistent with each other.
        lock (TypeCache)
        {
            if (!TypeCache.TryGetValue(propertyDescriptionDto.TypeName, out var propertyValueType))
            {
                // Type.GetType returns null for a name it cannot resolve. A non-assembly-qualified
                // name is only looked up in the calling assembly and the core library.
                propertyValueType = Type.GetType(propertyDescriptionDto.TypeName);
                // The throw happens before the assignment, so a failed name is never cached and
                // will be resolved again, and fail again, on each later call.
                TypeCache[propertyDescriptionDto.TypeName] = propertyValueType
                                                              ?? throw new InvalidOperationException(
                                                                  $"Cannot resolve property type '{propertyDescriptionDto.TypeName}' for property '{propertyDescriptionDto.Id}'.");
            }

            // Keyed by the resolved Type, so two different name strings that resolve to the same
            // type share one delegate.
            factory = DescriptionFactories.GetOrAdd(propertyValueType, BuildDescriptionFactory);
        }

        return factory(
            propertyDescriptionDto.Id,
            propertyDescriptionDto.Name,
            propertyDescriptionDto.CategoryName,
            propertyDescriptionDto.Clarification,
            propertyDescriptionDto.RangeValidValues);
    }

    /// <summary>
    /// Unlike ExchangePropertyValueCreator, this lookup considers only public constructors.
    /// </summary>
    private static CreatePropertyDescription BuildDescriptionFactory(Type propertyType)
    {
        var constructorInfo = typeof(ExchangePropertyDescription<>)
            .MakeGenericType(propertyType)
            .GetConstructor(
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public,
                null,
                new[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(List<string>) },
                null);

        var idParam               = System.Linq.Expressions.Expression.Parameter(typeof(string),       IdParamName);
        var nameParam             = System.Linq.Expressions.Expression.Parameter(typeof(string),       NameParamName);
        var categoryParam         = System.Linq.Expressions.Expression.Parameter(typeof(string),       CategoryParamName);
        var clarificationParam    = System.Linq.Expressions.Expression.Parameter(typeof(string),       ClarificationParamName);
        var rangeParam            = System.Linq.Expressions.Expression.Parameter(typeof(List<string>), RangeParamName);

        // Compiles new ExchangePropertyDescription<T>(id, name, category, clarification, range),
        // with the five lambda parameters passed straight through in order.
        var expression = System.Linq.Expressions.Expression.Lambda<CreatePropertyDescription>(
            System.Linq.Expressions.Expression.New(constructorInfo!,
                idParam, nameParam, categoryParam, clarificationParam, rangeParam),
            idParam, nameParam, categoryParam, clarificationParam, rangeParam);

        return expression.Compile();
    }
}
