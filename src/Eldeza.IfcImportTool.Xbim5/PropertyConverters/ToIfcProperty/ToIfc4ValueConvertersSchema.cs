/*
 * Fixes the generic converter schema to IFC4. The lookup tables are built from converters that
 * implement IToIfcValueConverter for the Xbim Ifc4 IfcValue, and the schema reports
 * IfcVersion.Ifc4.
 */
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.Implementation;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using JetBrains.Annotations;
using Xbim.Ifc4.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ToIfc4ValueConvertersSchema : ToIfcValueConvertersSchema<IfcValue> {
    /// <summary>
    /// Without an argument, the schema discovers its converters through a new EldezaTypesProvider.
    /// </summary>
    public ToIfc4ValueConvertersSchema() : this(new EldezaTypesProvider()) { }

    public ToIfc4ValueConvertersSchema([NotNull] IEldezaTypesProvider typesProvider) : base(IfcVersion.Ifc4,
        typesProvider) {
        // The base constructors run first and already check typesProvider, so they report a null
        // before this check does.
        Guard.ThrowIf.Argument.IsNull(typesProvider);
    }
}
