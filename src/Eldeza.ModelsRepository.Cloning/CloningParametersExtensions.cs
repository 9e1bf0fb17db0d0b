/*
 * Stores and reads typed entries in a CloningParameters bag under fixed string keys. The setters
 * change the instance they are given and return that same instance, so calls can be chained on one
 * object. A reader must use the same key a writer used.
 */
using Eldeza.Cloning.Data;
using Eldeza.GraphicSymbol;

namespace Eldeza.ModelsRepository.Cloning;

public static class CloningParametersExtensions
{
    #region Static members

    /// <summary>
    /// Both the getter and the setter below use this key, so changing it in only one place would
    /// make the map silently fall back to Empty.
    /// </summary>
    private const string Key = "ReimportStrategyMap";

    public static ReimportStrategyMap GetReimportStrategyMap(this CloningParameters cloningParameters)
    {
        Guard.ThrowIf.Argument.IsNull(cloningParameters, nameof(cloningParameters));

        // If no map was ever set, or the stored entry is not a ReimportStrategyMap, this returns
        // ReimportStrategyMap.Empty instead of null.
        return cloningParameters.TryGetParameter(Key, out ReimportStrategyMap? map) ? map : ReimportStrategyMap.Empty;
    }

    public static CloningParameters WithReimportStrategyMap(this CloningParameters cloningParameters,
                                                            ReimportStrategyMap reimportStrategyMap)
    {
        Guard.ThrowIf.Argument.IsNull(cloningParameters, nameof(cloningParameters));
        Guard.ThrowIf.Argument.IsNull(reimportStrategyMap, nameof(reimportStrategyMap));

        // Setting the map again under the same key replaces the earlier one.
        cloningParameters.SetParameter(Key, reimportStrategyMap);
        return cloningParameters;
    }

    /// <summary>
    /// Keeps the graphic symbols the import skips in the given parameters, as the reimport strategy map is kept, and
    /// returns those same parameters.
    /// </summary>
    public static CloningParameters WithGraphicSymbolSkipParameters(this CloningParameters cloningParameters,
                                                                    GraphicSymbolSkipParameters graphicSymbolSkipParameters)
    {
        Guard.ThrowIf.Argument.IsNull(cloningParameters, nameof(cloningParameters));
        Guard.ThrowIf.Argument.IsNull(graphicSymbolSkipParameters, nameof(graphicSymbolSkipParameters));

        // The key here is the type name "GraphicSymbolSkipParameters", so any code that reads
        // these settings must look them up under that exact string.
        cloningParameters.SetParameter(nameof(GraphicSymbolSkipParameters), graphicSymbolSkipParameters);
        return cloningParameters;
    }

    #endregion
}
