using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Facade of a family that makes its product a template (a view template's graphical layout, a table
/// view profile); a product holds one such family.
/// </summary>
public interface ITemplateProduct : ISingleFamilyFacade;
