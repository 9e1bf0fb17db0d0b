/*
 * Declares a view description whose single member is a view path.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions;

[ViewDescription]
public interface INamedViewDescription : IViewDescription
{
    IViewPath Path { get; }
}
