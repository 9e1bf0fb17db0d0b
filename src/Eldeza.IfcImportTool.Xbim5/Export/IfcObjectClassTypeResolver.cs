/*
 * Maps an IFC class name to a concrete CLR type using the model's xbim metadata, and falls back to
 * a caller-supplied proxy type. The four-argument overload reuses the three-argument one and also
 * rejects results that derive from an excluded base type.
 */
using Eldeza.DataEnum;
using Xbim.Common;
using Xbim.Common.Metadata;
using Xbim.Ifc4.Interfaces;

namespace Eldeza.IfcImportTool.Xbim5.Export;

internal sealed class IfcObjectClassTypeResolver
{
    private readonly IModel _model;

    public IfcObjectClassTypeResolver(IModel model)
    {
        Guard.ThrowIf.Argument.IsNull(model);

        _model = model;
    }

    public Type Resolve(string ifcClassName, Type requiredBaseType, Type proxyType)
    {
        Guard.ThrowIf.Argument.IsNull(ifcClassName);
        Guard.ThrowIf.Argument.IsNull(requiredBaseType);
        Guard.ThrowIf.Argument.IsNull(proxyType);

        // An empty name skips the metadata lookup entirely.
        if (ifcClassName.Length == 0)
        {
            return proxyType;
        }

        // The name is upper-cased before the metadata lookup, so "IfcWall" and "IFCWALL" resolve
        // alike.
        ExpressType? type = _model.Metadata.ExpressType(ifcClassName.ToUpperInvariant());

        // An unknown name, an abstract class or a type outside requiredBaseType all fall through
        // to the proxy.
        if (type?.Type is { IsAbstract: false } ifcClassType && requiredBaseType.IsAssignableFrom(ifcClassType))
        {
            return ifcClassType;
        }

        return proxyType;
    }

    public Type Resolve(string ifcClassName, Type requiredBaseType, Type excludedBaseType, Type proxyType)
    {
        Guard.ThrowIf.Argument.IsNull(ifcClassName);
        Guard.ThrowIf.Argument.IsNull(requiredBaseType);
        Guard.ThrowIf.Argument.IsNull(excludedBaseType);
        Guard.ThrowIf.Argument.IsNull(proxyType);

        Type productType = Resolve(ifcClassName, requiredBaseType, proxyType);

        // The proxy itself is not checked against the excluded base type.
        if (!excludedBaseType.IsAssignableFrom(productType))
        {
            return productType;
        }

        return proxyType;
    }
}
