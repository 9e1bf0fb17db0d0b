using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities.Layers;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.CadExportToDwg.Commands.ViewExporter
{
    /// <summary>
    /// Supplies layers for product instances during export. User-defined layer names and the set of
    /// instances with graphic symbols are fixed when the provider is constructed.
    /// </summary>
    internal sealed class ExportToDwgProductInstanceLayerProvider : ConcurrentProductInstanceLayerProviderBase
    {
        private readonly ConstantDictionary<ProductInstanceId, string> _userDefinedLayerNames;
        private readonly ConstantSet<ProductInstanceId> _instancesWithGraphicSymbols;

        public ExportToDwgProductInstanceLayerProvider(IConcurrentLayerNameProvider layerNameProvider, 
            ConstantDictionary<ProductInstanceId, string> userDefinedLayerNames, ConstantSet<ProductInstanceId> instancesWithGraphicSymbols) : base(layerNameProvider)
        {
            // Both collections must be initialised structs. An empty collection is allowed, but a
            // default value is not.
            Guard.ThrowIf.Argument.IsStructNotInitialized(instancesWithGraphicSymbols.IsValid, nameof(instancesWithGraphicSymbols));
            Guard.ThrowIf.Argument.IsStructNotInitialized(userDefinedLayerNames.IsValid, nameof(userDefinedLayerNames));
            Guard.ThrowIf.Argument.IsNull(layerNameProvider, nameof(layerNameProvider));

            _userDefinedLayerNames = userDefinedLayerNames;
            _instancesWithGraphicSymbols = instancesWithGraphicSymbols;
        }

        /// <summary>
        /// The layer the user gave the instance, as the export data holds it; the export is of one view, so the view is not asked.
        /// </summary>
        public override bool TryGetUserDefinedLayerName(ProductInstanceId productInstanceId, ViewId viewId, [MaybeNullWhen(false)] out string layerName) =>
            _userDefinedLayerNames.TryGetValue(productInstanceId, out layerName);

        /// <summary>
        /// Whether the export data lists the instance among those a graphic symbol hides.
        /// </summary>
        protected override bool HasGraphicSymbol(ProductInstanceId productInstanceId, ViewId viewId) =>
            _instancesWithGraphicSymbols.Contains(productInstanceId);
    }
}
