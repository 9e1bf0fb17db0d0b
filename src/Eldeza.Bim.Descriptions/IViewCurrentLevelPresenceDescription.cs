using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// View shape with the presences of the view's current level and of its visible levels selection.
/// </summary>
[ViewDescription]
public interface IViewCurrentLevelPresenceDescription : IViewDescription
{
    Presence<IViewCurrentLevel> ViewCurrentLevelPresence { get; }

    Presence<IVisibleLevelsSelection> VisibleLevelsPresence { get; }
}
