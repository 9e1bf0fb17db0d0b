/*
 * Collects sub-entity traits as plain settable properties with no checks or side effects;
 * selection markers are ignored.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Color = Prisarix.CadInterop.Objects.Primitives.Color;
using ObjectId = Prisarix.CadInterop.Objects.Primitives.ObjectId;

namespace Eldeza.CadViewEntities;

public sealed class GiSubEntityTraitsCollector : IEditableGiSubEntityTraits
{
    /// <summary>
    /// The marker is discarded; no property records it.
    /// </summary>
    public void SetSelectionMarker(GsMarker gsMarker)
    {
    }

    public Color Color { get; set; }
    public Transparency Transparency { get; set; }
    public ObjectId LayerId { get; set; }
    public ObjectId LineTypeId { get; set; }
    public FillType FillType { get; set; }
    public LineWeight LineWeight { get; set; }
    public double LineTypeScale { get; set; }
    public double Thickness { get; set; }
    public ObjectId VisualStyleId { get; set; }
}
