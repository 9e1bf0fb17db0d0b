using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// View shape with no conditions: every view of any type matches it.
/// </summary>
[ViewDescription]
public interface IAnyViewDescription : IViewDescription
{
}
