using Eldeza.ModelsRepository.BasicData.Tables;

namespace Eldeza.TableView.ProfileDataBuilding;

/// <summary>
/// Builds a table template from the template families of a product.
/// </summary>
public interface IConcurrentTableTemplateBuilder
{
    TableTemplate Build(TableTemplateBuildInput input);
}
