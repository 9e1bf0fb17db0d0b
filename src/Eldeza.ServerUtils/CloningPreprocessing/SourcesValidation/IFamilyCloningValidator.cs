using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation;

/// <summary>
/// Валидатор клонирования для конкретного типа семейства.
/// </summary>
interface IFamilyCloningValidator
{
	/// <summary>
	/// Проверить, возможно ли копировать семейства указанного типа.
	/// </summary>
	bool CanCloneFamily(
		IReadOnlyProduct destinationProduct,
		ViewsCloningContext viewCloningContext,
		IReadOnlyPredefinedFamily newFamily,
		IRepositoryReadAccess connection,
		ICloneableObjectChecker cloneableObjectChecker,
		out string errorDescription);
}
