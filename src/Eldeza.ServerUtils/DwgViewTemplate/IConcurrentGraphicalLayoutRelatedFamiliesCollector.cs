using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ServerUtils.DwgViewTemplate;

/// <summary>
/// Конкурентный интерфейс коллектора <see cref="IReadOnlyPredefinedFamily"/>, относящихся к объекту <see cref="GraphicalLayoutMatcherFamily"/> шаблона видов графической разметки.
/// </summary>
public interface IConcurrentGraphicalLayoutRelatedFamiliesCollector
{
    /// <summary>
    /// Собрать коллекцию <see cref="IReadOnlyPredefinedFamily"/> шаблона видов графической разметки, относящихся к объекту <see cref="GraphicalLayoutMatcherFamily"/>.
    /// </summary>
    /// <param name="graphicalLayout">Объекта <see cref="GraphicalLayoutMatcherFamily"/>.</param>
    /// <param name="viewTemplateProduct"> Вид-шаблон <see cref="IReadOnlyProduct"/>.</param>
    List<IReadOnlyPredefinedFamily> Collect(IReadOnlyProductInstance graphicalLayout, IReadOnlyProduct viewTemplateProduct);
}
