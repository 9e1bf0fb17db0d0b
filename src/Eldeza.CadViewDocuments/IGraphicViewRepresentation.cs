using Eldeza.CadViewEntities;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// A view representation that draws a graphic of its own (a parametric graphic, a view clip
/// reference): the linear volume command offers such a pick for cutting.
/// </summary>
public interface IGraphicViewRepresentation : IViewRepresentation
{
}
