using Eldeza.ModelsRepository.Connection;
using Eldeza.ServerUtils.Cloning;

namespace Eldeza.ServerUtils.CloningPreprocessing;

/// <summary>
/// Runs before cloning with read-only access, so it can only inspect the sources and report a
/// result, not change the repository.
/// </summary>
interface IConcurrentCloneSourcesPreprocessor
{
	/// <summary>
	/// Подготовить объекты для копирования.
	/// </summary>
    /// <param name="cloningData"> Исходные данные для копирования. </param>
	/// <param name="connection"> Соедиднение с хранилищем данных. </param>
	/// <returns> Результат подготовки объектов для копирования. </returns>
	ClonePreprocessingResult Preprocess(CloningMultipleObjectsData cloningData, IRepositoryReadAccess connection);
}
