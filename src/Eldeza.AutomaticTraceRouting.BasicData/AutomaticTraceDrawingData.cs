using Eldeza.ModelsRepository.DataCache;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.AutomaticTraceRouting.BasicData;

/// <summary>
/// The drawing data of one automatic trace route: one entry per route element, in route order.
/// </summary>
public sealed class AutomaticTraceDrawingData
{
    public AutomaticTraceDrawingData(ConstantList<IDataCacheEntry<IDrawableObjectData>> entries)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(entries.IsValid, nameof(entries));

        Entries = entries;
    }

    /// <summary>
    /// The route elements' drawing data entries.
    /// </summary>
    public ConstantList<IDataCacheEntry<IDrawableObjectData>> Entries { get; }
}
