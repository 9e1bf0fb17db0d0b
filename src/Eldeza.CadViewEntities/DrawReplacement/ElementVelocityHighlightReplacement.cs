/*
 * Offers a draw replacement only for product instances that carry a velocity color, and leaves the
 * creation of the concrete colored draw to subclasses.
 */
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewEntities.DrawReplacement;

internal abstract class ElementVelocityHighlightReplacement<TDraw> : IDrawReplacement<TDraw>
{
    public ElementHighlightingMode HighlightingMode { get; } = ElementHighlightingMode.ByCalculatedVelocity;


    public DrawReplacementResult TryGetReplacement(IDataCacheEntry<IProductInstanceData> productInstanceData, IDataCacheEntry<IViewData> dwgViewDataCacheEntry, out Func<TDraw, TDraw> drawReplacement)
    {
        Guard.ThrowIf.Argument.IsNull(productInstanceData);

        drawReplacement = null;

        IColorByVelocityData color = productInstanceData.GetData()?.ColorByVelocity?.GetData();
        // A null anywhere along the chain (instance data, velocity entry, its data or its value)
        // ends here with NotSet and a null delegate.
        if (color?.Value == null)
        {
            return DrawReplacementResult.NotSet;
        }
        
        // The delegate reads color.Value each time it runs and wraps whatever draw it is given.
        drawReplacement = draw => NewElementVelocityHighlightDraw(draw, color.Value);
        return DrawReplacementResult.NeedReplacement;
    }


    protected abstract TDraw NewElementVelocityHighlightDraw(TDraw draw, Eldeza.CommonValueObjects.Color highlightColor);
}
