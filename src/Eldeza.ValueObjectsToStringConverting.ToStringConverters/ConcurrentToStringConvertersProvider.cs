/*
 * Builds, once per application lifetime scope, a read-only map from value type to string
 * converter, and answers lookups from it. The constructor adds the injected hand-written
 * converters first, then every converter that each generator makes from the editable type
 * definitions, all into one builder. MoveToConstant then freezes the map, and after construction
 * it is only read.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentToStringConvertersProvider : IConcurrentToStringConvertersProvider
{
    /// <summary>
    /// Keyed by the Type that each converter reports.
    /// </summary>
    private readonly ConstantDictionary<Type, IToStringConverter> _converters;

    public ConcurrentToStringConvertersProvider(IReadOnlyList<IToStringConverter> converters,
        IReadOnlyList<IToStringConvertersGenerator> generators,
        IConcurrentEditableTypeDefinitionProvider typeDefinitionProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitionProvider);
        Guard.ThrowIf.Argument.IsNull(generators);
        Guard.ThrowIf.Argument.IsNull(converters);
        var dictionaryBuilder = ConstantDictionary.CreateBuilder<Type, IToStringConverter>();
        // Each hand-written converter is keyed by its own Type; generated converters go into the
        // same builder below.
        foreach (var typeConverter in converters.ToReadOnly())
        {
            dictionaryBuilder.Add(typeConverter.Type, typeConverter);
        }
        foreach (var generator in generators.ToReadOnly())
        {
            // Each generator gets the full list of type definitions and chooses which ones it
            // makes converters for.
            foreach (var generatedTypeConverter in generator.Generate(typeDefinitionProvider.TypeDefinitions))
            {
                dictionaryBuilder.Add(generatedTypeConverter.Type, generatedTypeConverter);
            }
        }
        // The builder is turned into the constant map only after both loops, so lookups see every
        // converter.
        _converters = dictionaryBuilder.MoveToConstant();
    }

    /// <summary>
    /// One lookup by the given Type as key; no other type is tried, and on a miss it returns false
    /// with a null converter.
    /// </summary>
    public bool TryGetConverter(Type type, [MaybeNullWhen(false)] out IToStringConverter converter)
    {
        Guard.ThrowIf.Argument.IsNull(type);

        return _converters.TryGetValue(type, out converter);
    }
}
