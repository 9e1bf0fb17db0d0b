/*
 * Declares a view description made of three Presence members: the current system selection, the
 * visible systems selection and the highlighted systems.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

/// <summary>
///     Описание вида, применяющее текущий вариант систем
/// </summary>
[ViewDescription]
public interface IViewCurrentSystemPresenceDescription : IViewDescription
{
    /// <summary>
    /// Not nullable, unlike CurrentSystemSelection in IInstanceDescriptionForGraphicsDrawing.
    /// </summary>
    Presence<ICurrentSystemSelection> SystemSelectionPresence { get; }

    Presence<IVisibleSystemsSelection> VisibleSystemsPresence { get; }

    Presence<IHighlightedSystems> HighlightedSystemsPresence { get; }
}
