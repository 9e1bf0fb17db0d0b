/*
 * Supplies one localized-text converter per enum type marked with LocalizeEnumAttribute, for both
 * the IFC4 and the IFC2x3 value interface. Each explicit Generate checks its provider and passes
 * it to one shared iterator. That iterator builds a closed LocalizedEnumToIfcTextConverter for
 * each marked type by reflection and casts it to the requested interface.
 */
using Eldeza.Core.Container;
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using IfcValue = Xbim.Ifc4.MeasureResource.IfcValue;
using IfcValueV3 = Xbim.Ifc2x3.MeasureResource.IfcValue;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ValueConvertersGenerator]
internal sealed class LocalizedEnumToIfcConvertersGenerator : IValueConvertersGenerator<IToIfcValueConverter<IfcValue>>,
                                                              IValueConvertersGenerator<IToIfcValueConverter<IfcValueV3>>
{
    IEnumerable<IToIfcValueConverter<IfcValue>> IValueConvertersGenerator<IToIfcValueConverter<IfcValue>>.
        Generate(IEldezaTypesProvider typesProvider)
    {
        ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

        // Generate is not an iterator itself, so the null check runs at the call. The type scan
        // and construction run only when the result is enumerated, and again on each enumeration,
        // which produces fresh instances.
        return CreateConverters<IToIfcValueConverter<IfcValue>>(typesProvider);
    }

    IEnumerable<IToIfcValueConverter<IfcValueV3>> IValueConvertersGenerator<IToIfcValueConverter<IfcValueV3>>.
        Generate(IEldezaTypesProvider typesProvider)
    {
        ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

        return CreateConverters<IToIfcValueConverter<IfcValueV3>>(typesProvider);
    }

    private static IEnumerable<TValueConverter> CreateConverters<TValueConverter>(IEldezaTypesProvider typesProvider)
        where TValueConverter : class, IValueConverter
    {
        var convertingEnumTypes = typesProvider.TypesWithAttribute<LocalizeEnumAttribute>();

        foreach (Type enumType in convertingEnumTypes)
        {
            // A marked type that is not an enum breaks the struct, Enum constraint, and
            // MakeGenericType then throws.
            Type genericConverterType = typeof(LocalizedEnumToIfcTextConverter<>).MakeGenericType(enumType);

            TValueConverter? converter = Activator.CreateInstance(genericConverterType) as TValueConverter;
            // Throws when the built converter does not implement the requested interface, so a
            // failed cast never yields a null.
            ThrowIf.Variable.IsNull(converter, "converter");

            yield return converter;
        }
    }
}
