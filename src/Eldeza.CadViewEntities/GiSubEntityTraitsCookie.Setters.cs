using Eldeza.CadPlatform.Drawing;
using Prisarix.CadInterop.Objects.Primitives;
using Color = Prisarix.CadInterop.Objects.Primitives.Color;

namespace Eldeza.CadViewEntities;

public ref partial struct GiSubEntityTraitsCookie
{
    public void SetColor(Color color) => _giSubEntityTraitsCookie.SetColor(color);

    public void SetTransparency(Transparency transparency) => _giSubEntityTraitsCookie.SetTransparency(transparency);

    public void SetFillType(FillType fillType) => _giSubEntityTraitsCookie.SetFillType(fillType);

    public void SetLineWeight(LineWeight lineWeight) => _giSubEntityTraitsCookie.SetLineWeight(lineWeight);

    /// <summary>
    /// The line type is set by the id the converter gives for it in the drawn database.
    /// </summary>
    public void SetLineType(LineType lineType) => _giSubEntityTraitsCookie.SetLineType(_converter.GetLineTypeId(lineType));

    public void SetLayer(ObjectId layerId) => _giSubEntityTraitsCookie.SetLayer(layerId);

    public void SetSelectionMarker(GsMarker gsMarker) => _giSubEntityTraitsCookie.SetSelectionMarker(gsMarker);

    /// <summary>
    /// Gives the traits found when the cookie was made back to the draw context.
    /// </summary>
    public void Dispose() => _giSubEntityTraitsCookie.Dispose();
}
