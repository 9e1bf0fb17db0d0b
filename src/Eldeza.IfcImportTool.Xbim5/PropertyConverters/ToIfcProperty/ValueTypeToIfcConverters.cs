/*
 * Holds all converters that start from one source type and picks out the default among them. It
 * builds a table keyed by each converter's target type name, so that a caller can ask for a
 * specific IFC type. The default is chosen once in the constructor: a lone converter is always the
 * default, and otherwise exactly one converter class must carry ToIfcValueConverterAttribute with
 * IsDefault set. Any other case throws, so an instance never exists without a default.
 */
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xbim.Common;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty;

internal sealed class ValueTypeToIfcConverters<TIfcValue> where TIfcValue : IExpressSelectType
{
    private readonly ConstantDictionary<string, IToIfcValueConverter<TIfcValue>> _convertersByIfcTypeName;

    public ValueTypeToIfcConverters(ConstantList<IToIfcValueConverter<TIfcValue>> converters)
    {
        // Rejects an uninitialized (default) list struct before it is used.
        Guard.ThrowIf.Argument.IsStructNotInitialized(converters.IsValid);

        // The key is Type.Name without the namespace.
        _convertersByIfcTypeName = converters.ToConstantDictionary(converter => converter.ToType.Name);

        Default = SelectDefault(converters);

        // Keeps the order of the incoming list.
        IfcTypes = converters.ToConstantList(converter => converter.ToType);
    }

    public IToIfcValueConverter<TIfcValue> Default { get; }

    public ConstantList<Type> IfcTypes { get; }

    /// <summary>
    /// The converter whose IFC type has this name (Type.Name, without a namespace).
    /// </summary>
    public bool TryGetConverter(string ifcTypeName, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out IToIfcValueConverter<TIfcValue> converter)
    {
        Guard.ThrowIf.Argument.IsNull(ifcTypeName);

        return _convertersByIfcTypeName.TryGetValue(ifcTypeName, out converter);
    }

    private static IToIfcValueConverter<TIfcValue> SelectDefault(ConstantList<IToIfcValueConverter<TIfcValue>> converters)
    {
        // A single converter is the default whether or not it is marked.
        if(converters.Count == 1) return converters.AsReadOnly().Single();

        // SingleOrDefault throws InvalidOperationException when two or more converters are marked
        // as default, and returns null when none is.
        var defaultConverter = converters.AsReadOnly().SingleOrDefault(IsMarkedAsDefault);

        // With none marked, this throws. For example, three unmarked converters give "One of 3
        // converters from '…' must be marked as default.", naming the source type of the first
        // converter.
        return defaultConverter ?? throw new InvalidOperationException($"One of {converters.Count} converters from '{converters[0].FromType}' must be marked as default.");
    }

    private static bool IsMarkedAsDefault(IToIfcValueConverter<TIfcValue> converter)
    {
        // The attribute is read from the concrete runtime class; because Inherited is false, a
        // mark on a base class does not count.
        var attribute = CustomAttributeExtensions.GetCustomAttribute<ToIfcValueConverterAttribute>(converter.GetType());

        // A class without the attribute is treated as not default.
        return attribute?.IsDefault ?? false;
    }
}
