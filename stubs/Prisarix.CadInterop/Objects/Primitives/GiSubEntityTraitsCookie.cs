// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a scope of changed sub-entity traits.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// Sets traits for the primitives drawn in its scope; disposing it restores the traits it found.
    /// </summary>
    public ref struct GiSubEntityTraitsCookie
    {
        private readonly IEditableGiSubEntityTraits _traits;
        private readonly Color _color;
        private readonly Transparency _transparency;
        private readonly FillType _fillType;
        private readonly LineWeight _lineWeight;
        private readonly ObjectId _lineTypeId;
        private readonly ObjectId _layerId;

        public GiSubEntityTraitsCookie(IEditableGiSubEntityTraits traits)
        {
            _traits = traits;
            _color = traits.Color;
            _transparency = traits.Transparency;
            _fillType = traits.FillType;
            _lineWeight = traits.LineWeight;
            _lineTypeId = traits.LineTypeId;
            _layerId = traits.LayerId;
        }

        public void SetColor(Color color) => _traits.Color = color;

        public void SetTransparency(Transparency transparency) => _traits.Transparency = transparency;

        public void SetFillType(FillType fillType) => _traits.FillType = fillType;

        public void SetLineWeight(LineWeight lineWeight) => _traits.LineWeight = lineWeight;

        public void SetLineType(ObjectId lineTypeId) => _traits.LineTypeId = lineTypeId;

        public void SetLayer(ObjectId layerId) => _traits.LayerId = layerId;

        public void SetSelectionMarker(GsMarker marker) => _traits.SetSelectionMarker(marker);

        public void Dispose()
        {
            _traits.Color = _color;
            _traits.Transparency = _transparency;
            _traits.FillType = _fillType;
            _traits.LineWeight = _lineWeight;
            _traits.LineTypeId = _lineTypeId;
            _traits.LayerId = _layerId;
        }
    }
}
