using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.Jig;

/// <summary>
/// The preview a point-picking jig command draws while the user picks its points, and the result it
/// builds from them. Written from its caller (Eldeza.CadProjectDemo.Commands's PromptExpectingJigCadCommand), in no file of
/// the first commit.
/// </summary>
public abstract class JigRepresentationBase<T> : ITemporaryViewRepresentation
{
    protected JigRepresentationBase(IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
    {
        Guard.ThrowIf.Argument.IsNull(dwgViewDataEntry);

        DwgViewDataEntry = dwgViewDataEntry;
    }

    public IDataCacheEntry<ISpaceDwgViewData> DwgViewDataEntry { get; }

    /// <summary>
    /// The points picked so far, the last one following the cursor.
    /// </summary>
    public List<Position3D> Points { get; } = new();

    /// <summary>
    /// How many points the user picks.
    /// </summary>
    public abstract int ExpectedPointsCount { get; }

    /// <summary>
    /// The result built from the picked points; false when they build none.
    /// </summary>
    public abstract bool TryGetJigResult([MaybeNullWhen(false)] out T result);

    public abstract void SubWorldDraw(IGiWorldDraw worldDraw, EntityController entityController);
}
