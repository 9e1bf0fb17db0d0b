using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Constructions.Descriptions;

/// <summary>
/// A view with the presences of its current construction and of its visible constructions selection.
/// </summary>
[ViewDescription]
public interface IViewConstructionSelectionsDescription : IViewDescription
{
    Presence<IViewCurrentConstruction> CurrentConstructionPresence { get; }

    Presence<IVisibleConstructionsSelection> VisibleConstructionsPresence { get; }
}
