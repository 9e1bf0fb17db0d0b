/*
 * Fixes the generic converter schema to IFC 2x3. The lookup tables are built from converters that
 * implement IToIfcValueConverter for the Xbim Ifc2x3 IfcValue, and the schema reports
 * IfcVersion.Ifc2x3.
 */
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.Implementation;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using JetBrains.Annotations;
using Xbim.Ifc2x3.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ToIfc2X3ValueConvertersSchema : ToIfcValueConvertersSchema<IfcValue> {
    /// <summary>
    /// Without an argument, the schema discovers its converters through a new EldezaTypesProvider.
    /// </summary>
    public ToIfc2X3ValueConvertersSchema() : this(new EldezaTypesProvider()) { }

    public ToIfc2X3ValueConvertersSchema([NotNull] IEldezaTypesProvider typesProvider) : base(IfcVersion.Ifc2x3,
        typesProvider) {
        // The base constructors run first and already check typesProvider, so they report a null
        // before this check does.
        Guard.ThrowIf.Argument.IsNull(typesProvider);
    }
}
