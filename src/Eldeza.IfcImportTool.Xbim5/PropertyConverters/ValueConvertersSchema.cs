/*
 * Collects the value converters for one schema from two sources. The first is classes marked with
 * TAttribute that are assignable to TValueConverter. The second is classes marked with
 * ValueConvertersGeneratorAttribute that produce converters through Generate. Every class found is
 * created with Activator.CreateInstance, so it needs a constructor that takes no arguments. The
 * result is a fixed list that derived schemas group and index.
 */
using Eldeza.Core.Container;
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.Constant.List;
using System;
using System.Linq;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters;

internal class
    ValueConvertersSchema<
        TAttribute,
        TValueConverter> where TAttribute : Attribute
                                where TValueConverter : class, IValueConverter {
    protected ValueConvertersSchema([NotNull] IEldezaTypesProvider typesProvider) {
        Guard.ThrowIf.Argument.IsNull(typesProvider);

        // The query is deferred; types are filtered and instances created only when the list below
        // is built.
        var explicitConverters = typesProvider.TypesWithAttribute<TAttribute>().WhereAssignableTo<TValueConverter>()
            .Select(CreateConverterInstance);

        // Each generator receives the same typesProvider, so it can scan the same set of types.
        var generatedConverters = typesProvider.TypesWithAttribute<ValueConvertersGeneratorAttribute>()
            .WhereAssignableTo<IValueConvertersGenerator<TValueConverter>>()
            .Select(CreateGeneratorInstance).SelectMany(generator => generator.Generate(typesProvider));

        // Explicitly marked converters come before generated ones, and derived schemas keep this
        // order in their per-type lists.
        Converters = explicitConverters.Concat(generatedConverters).ToConstantList();
    }

    public ConstantList<TValueConverter> Converters { get; }

    private static TValueConverter CreateConverterInstance(Type converterType) {
        // Activator throws when the type is abstract or has no constructor without parameters.
        var valueConverter = Activator.CreateInstance(converterType) as TValueConverter;
        Guard.ThrowIf.Variable.IsNull(valueConverter);

        return valueConverter;
    }

    private static IValueConvertersGenerator<TValueConverter> CreateGeneratorInstance(Type generatorType) {
        // The generator type is created the same way and fails the same way.
        var converterGenerator = Activator.CreateInstance(generatorType) as IValueConvertersGenerator<TValueConverter>;
        Guard.ThrowIf.Variable.IsNull(converterGenerator);

        return converterGenerator;
    }
}
