using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// View shape of a view with its current DWG view template family (written from Eldeza.Bim.Reactors's current view template range
/// setter, which keys the template field's range of valid values by that family's id).
/// </summary>
[ViewDescription]
public interface IViewWithCurrentViewTemplateDescription : IViewDescription
{
    Presence<ICurrentDwgViewTemplate> CurrentDwgViewTemplate { get; }
}
