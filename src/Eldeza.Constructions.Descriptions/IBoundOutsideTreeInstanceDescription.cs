using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Constructions.Descriptions;

/// <summary>
/// An instance whose own binding points to a construction outside its product's construction tree (it carries the
/// binding-outside-tree marker).
/// </summary>
[ProductInstanceDescription]
public interface IBoundOutsideTreeInstanceDescription : IProductInstanceDescription
{
    Presence<IConstructionBindingOutsideTree> BindingOutsideTreePresence { get; }
}
