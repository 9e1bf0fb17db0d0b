// Stand-in for the CAD host's interop library (Prisarix.CadInterop): sub-entity traits that can be set.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// The colour, line and layer traits of what is drawn next.
    /// </summary>
    public interface IEditableGiSubEntityTraits
    {
        Color Color { get; set; }

        Transparency Transparency { get; set; }

        ObjectId LayerId { get; set; }

        ObjectId LineTypeId { get; set; }

        FillType FillType { get; set; }

        LineWeight LineWeight { get; set; }

        double LineTypeScale { get; set; }

        double Thickness { get; set; }

        ObjectId VisualStyleId { get; set; }

        void SetSelectionMarker(GsMarker gsMarker);
    }
}
