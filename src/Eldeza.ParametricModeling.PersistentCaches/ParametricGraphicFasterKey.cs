using Eldeza.FasterKV;
using Eldeza.ParametricModeling.DataDefinition;
using Prisarix.Utilities;

namespace Eldeza.ParametricModeling.PersistentCaches;

/// <summary>
///     The parametric graphic's FASTER cache key.
/// </summary>
internal sealed class ParametricGraphicFasterKey : IFasterKey
{
    /// <summary>
    /// The size is passed in because it is computed once, in Create.
    /// </summary>
    private ParametricGraphicFasterKey(ParametricGraphic graphic, long sizeInBytes)
    {
        Graphic = graphic;
        SizeInBytes = sizeInBytes;
    }

    /// <summary>
    ///     Gets the persistent hash.
    /// </summary>
    public long PersistentHash => Graphic.PersistentHash;

    /// <summary>
    /// The graphic is kept in the key so that equality can fall back to full content comparison.
    /// </summary>
    public ParametricGraphic Graphic { get; }

    public long SizeInBytes { get; }

    /// <summary>
    ///     Creates the parametric graphic's FASTER cache key based on the specified graphic.
    /// </summary>
    /// <param name="graphic"> The graphic. </param>
    /// <returns> The parametric graphic's FASTER cache key. </returns>
    public static ParametricGraphicFasterKey Create(ParametricGraphic graphic)
    {
        Guard.ThrowIf.Argument.IsNull(graphic);

        // The key carries its estimated size so the store can account for the memory the key uses.
        var sizeInBytes = ParametricGraphicSizeCalculator.Compute(graphic);

        return new ParametricGraphicFasterKey(graphic, sizeInBytes);
    }
}
