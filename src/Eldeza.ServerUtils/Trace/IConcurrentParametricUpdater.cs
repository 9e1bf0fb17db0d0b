using Eldeza.ModelsRepository.Products;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// Конкурентный обновлятор параметров трубопровода.
/// </summary>
public interface IConcurrentParametricUpdater
{
	/// <summary>
	/// Обновить параметры трубопровода.
	/// </summary>
	/// <param name="trace"> Трубопровод. </param>
	void Update(IProductInstance trace);
}
