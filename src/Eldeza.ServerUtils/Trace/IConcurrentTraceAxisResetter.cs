using Eldeza.ModelsRepository.Products;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// Конкурентный сбрасыватель трассы в начало координат.
/// </summary>
public interface IConcurrentTraceAxisResetter
{
    /// <summary>
    /// Сбросить трубопровод в начало координат.
    /// </summary>
    /// <param name="trace"> Трубопровод. </param>
    void ResetTraceAxisToZero(IProductInstance trace);
}
