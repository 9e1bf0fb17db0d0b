/*
 * Gathers the IFC-to-value converters through its base class from a types provider, then indexes
 * them by the IFC type each one reads. The parameterless constructor uses a new
 * EldezaTypesProvider. The lookup is built once in the constructor and is read-only afterwards.
 */
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.Implementation;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed partial class FromIfcValueConvertersSchema :
    ValueConvertersSchema<FromIfcValueConverterAttribute, IFromIfcValueConverter>, IFromIfcValueConvertersSchema
{
    /// <summary>
    /// Keyed by each converter's FromType, so an IFC value type maps to the one converter that
    /// reads it.
    /// </summary>
    private readonly ConstantDictionary<Type, IFromIfcValueConverter> _convertersByIfcType;

    public FromIfcValueConvertersSchema()
        : this(new EldezaTypesProvider())
    {
    }

    public FromIfcValueConvertersSchema(IEldezaTypesProvider typesProvider)
        : base(typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));
        _convertersByIfcType = Converters
            .ToConstantDictionary(converter => converter.FromType);
    }
}
