using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

/// <summary>
/// Facade of the family that makes its product a 2D view layout template; it has no properties of
/// its own.
/// </summary>
[PredefinedFamily("b6f7a5bb-145f-4ccd-87ae-f6552ec5ab6d", "DwgViewTemplate")]
public interface IDwgViewTemplate : ITemplateProduct;
