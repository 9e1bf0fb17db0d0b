/*
 * Builds lookup tables from source value types to converters for one IFC schema version. The base
 * class finds and creates the converters. This constructor then groups them by FromType, and each
 * group becomes a ValueTypeToIfcConverters that holds the group's default converter and lets
 * callers look converters up by IFC type name. The two public dictionaries are projections of that
 * grouping: one gives the default target type and the other lists all target types. All tables are
 * built once in the constructor and are not changed afterwards.
 */
using Eldeza.Core.Container;
using Eldeza.ModelsRepository.DataProvider;
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using System;
using System.Linq;
using Xbim.Common;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty;

internal abstract class ToIfcValueConvertersSchema<TIfcValue> : ValueConvertersSchema<ToIfcValueConverterAttribute,
                                                                    IToIfcValueConverter<TIfcValue>>,
                                                                IToIfcValueConvertersSchema
    where TIfcValue : IExpressSelectType
{
    /// <summary>
    /// Holds one entry per distinct source type; every other table in this class is derived from
    /// it.
    /// </summary>
    private readonly ConstantDictionary<Type, ValueTypeToIfcConverters<TIfcValue>> _convertersByValueType;

    protected ToIfcValueConvertersSchema(IfcVersion schemaVersion, [NotNull] IEldezaTypesProvider typesProvider) :
        base(typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);

        SchemaVersion = schemaVersion;

        // If any group has more than one converter and not exactly one marked as default,
        // ValueTypeToIfcConverters throws InvalidOperationException, so building the schema fails.
        _convertersByValueType = Converters.AsReadOnly().GroupBy(converter => converter.FromType).ToConstantDictionary(
            group => group.Key, group => new ValueTypeToIfcConverters<TIfcValue>(group.ToConstantList()));

        // This table must be built after _convertersByValueType, because it reads each group's
        // Default.
        DefaultIfcTypeByValueType = _convertersByValueType.ToConstantDictionary(pair => pair.Key,
            pair => pair.Value.Default.ToType);

        // For each source type, lists the target types of all its converters in the order the
        // converters were discovered.
        IfcTypesByValueType = _convertersByValueType.ToConstantDictionary(pair => pair.Key,
            pair => pair.Value.IfcTypes);
    }

    public IfcVersion SchemaVersion { get; }

    public ConstantDictionary<Type, Type> DefaultIfcTypeByValueType { get; }

    public ConstantDictionary<Type, ConstantList<Type>> IfcTypesByValueType { get; }

    /// <summary>
    /// The default converter for values of this runtime type.
    /// </summary>
    public bool TryGetConverter(Type valueType, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out IToIfcValueConverter<TIfcValue> converter)
    {
        Guard.ThrowIf.Argument.IsNull(valueType);

        // The lookup uses the exact Type as the key. Base types and interfaces are not searched,
        // so a request for int finds nothing when the only converters are from long.
        if (_convertersByValueType.TryGetValue(valueType, out var converters))
        {
            // Returns the group's default converter, which may be the group's only converter.
            converter = converters.Default;
            return true;
        }

        // An unknown source type yields false with a null converter; no exception is thrown.
        converter = null;
        return false;
    }

    /// <summary>
    /// The converter for values of this runtime type to the IFC type of this name.
    /// </summary>
    public bool TryGetConverter(Type valueType, string ifcTypeName, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out IToIfcValueConverter<TIfcValue> converter)
    {
        Guard.ThrowIf.Argument.IsNull(valueType);
        Guard.ThrowIf.Argument.IsNull(ifcTypeName);

        // Both steps must match: first the exact source type, then the IFC type name within that
        // type's group.
        if (_convertersByValueType.TryGetValue(valueType, out var converters))
        {
            // Matching uses the target type's short name, such as "IfcLabel"; a
            // namespace-qualified name does not match.
            return converters.TryGetConverter(ifcTypeName, out converter);
        }

        converter = null;
        return false;
    }
}
