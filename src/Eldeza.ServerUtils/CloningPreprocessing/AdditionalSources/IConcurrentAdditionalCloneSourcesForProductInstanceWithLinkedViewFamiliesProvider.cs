using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources;

/// <summary>
/// May yield an empty sequence when the instance has no linked view families.
/// </summary>
interface IConcurrentAdditionalCloneSourcesForProductInstanceWithLinkedViewFamiliesProvider
{
	/// <summary>
    /// Предоставить данные об источниках, которые должны быть клонированы вместе с указанным объектом, и трансормации.
    /// </summary>
    /// <param name="sourceView"> Вид, в котором располагается клонируемый объект. </param>
	/// <param name="productInstance"> Расположение клонируемого объекта в виде, которое содержит объект. </param>
	IEnumerable<AdditionalCloneSource> Provide(IReadOnlyProductView sourceView, IReadOnlyProductInstance productInstance);
}
