using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ExportViewToDwg.BasicData;

/// <summary>
/// What one product view draws in the export: its DWG view data, the data of its drawable objects,
/// and the layers and names of its product instances.
/// </summary>
public sealed class SingleViewExportData
{
    public SingleViewExportData(
        string owningProductName,
        IDataCacheEntry<ISpaceDwgViewData> viewData,
        ConstantList<IDataCacheEntry<IDrawableObjectData>> drawableObjectsData,
        ConstantDictionary<ProductInstanceId, string> userDefinedLayers,
        ConstantSet<ProductInstanceId> productInstancesWithGraphicSymbols,
        ConstantDictionary<ProductInstanceId, string> productInstanceNames)
    {
        Guard.ThrowIf.Argument.IsNull(owningProductName);
        Guard.ThrowIf.Argument.IsNull(viewData);
        Guard.ThrowIf.Argument.IsStructNotInitialized(drawableObjectsData.IsValid, nameof(drawableObjectsData));
        Guard.ThrowIf.Argument.IsStructNotInitialized(userDefinedLayers.IsValid, nameof(userDefinedLayers));
        Guard.ThrowIf.Argument.IsStructNotInitialized(productInstancesWithGraphicSymbols.IsValid, nameof(productInstancesWithGraphicSymbols));
        Guard.ThrowIf.Argument.IsStructNotInitialized(productInstanceNames.IsValid, nameof(productInstanceNames));

        OwningProductName = owningProductName;
        ViewData = viewData;
        DrawableObjectsData = drawableObjectsData;
        UserDefinedLayers = userDefinedLayers;
        ProductInstancesWithGraphicSymbols = productInstancesWithGraphicSymbols;
        ProductInstanceNames = productInstanceNames;
    }

    /// <summary>The view's id: the id of its view data entry.</summary>
    public ViewId ViewId => new(ViewData.Id);

    public string OwningProductName { get; }

    public IDataCacheEntry<ISpaceDwgViewData> ViewData { get; }

    public ConstantList<IDataCacheEntry<IDrawableObjectData>> DrawableObjectsData { get; }

    /// <summary>The layer the user gave an instance in this view.</summary>
    public ConstantDictionary<ProductInstanceId, string> UserDefinedLayers { get; }

    /// <summary>The instances a graphic symbol of the view stands for.</summary>
    public ConstantSet<ProductInstanceId> ProductInstancesWithGraphicSymbols { get; }

    /// <summary>The names of the view's top-level product instances.</summary>
    public ConstantDictionary<ProductInstanceId, string> ProductInstanceNames { get; }
}
