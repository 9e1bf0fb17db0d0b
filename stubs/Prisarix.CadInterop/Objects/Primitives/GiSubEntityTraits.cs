// Stand-in for the CAD host's interop library (Prisarix.CadInterop): sub-entity traits kept by a given store.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// The traits of what is drawn next, read from and written to the store it is made on; its cookies change that store.
    /// </summary>
    public sealed class GiSubEntityTraits : IGiSubEntityTraits
    {
        private readonly IEditableGiSubEntityTraits _traits;

        public GiSubEntityTraits(IEditableGiSubEntityTraits traits)
        {
            System.ArgumentNullException.ThrowIfNull(traits);
            _traits = traits;
        }

        public Color Color { get => _traits.Color; set => _traits.Color = value; }

        public Transparency Transparency { get => _traits.Transparency; set => _traits.Transparency = value; }

        public ObjectId LayerId { get => _traits.LayerId; set => _traits.LayerId = value; }

        public ObjectId LineTypeId { get => _traits.LineTypeId; set => _traits.LineTypeId = value; }

        public FillType FillType { get => _traits.FillType; set => _traits.FillType = value; }

        public LineWeight LineWeight { get => _traits.LineWeight; set => _traits.LineWeight = value; }

        public double LineTypeScale { get => _traits.LineTypeScale; set => _traits.LineTypeScale = value; }

        public double Thickness { get => _traits.Thickness; set => _traits.Thickness = value; }

        public ObjectId VisualStyleId { get => _traits.VisualStyleId; set => _traits.VisualStyleId = value; }

        public void SetSelectionMarker(GsMarker gsMarker) => _traits.SetSelectionMarker(gsMarker);

        /// <summary>
        /// Keeps the store's current traits; disposing the cookie gives them back.
        /// </summary>
        public GiSubEntityTraitsCookie NewTraits() => new(_traits);
    }
}
