using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// Конкурентный вычислитель данных о подключении сегментов.
/// </summary>
public interface IConcurrentTraceSegmentConnectionCalculator
{
	/// <summary>
	/// Вычислить данные подключения.
	/// </summary>
	/// <param name="readAccess"> Доступ к хранилищу данных. </param>
	/// <param name="productGeometry"> Геометрия продукта. </param>
	/// <param name="traceAxis"> Данные об осевой линии трубопровода. </param>
	/// <param name="victimConnection"> Сторона продукта, которая была атакована. </param>
	/// <param name="jointElementProductsWhitelist"> Перечень объектов, которые можно использовать для присоединения трубопровода. </param>
	/// <param name="connection"> Данные подключения. </param>
	bool TryCalculateConnection(IRepositoryReadAccess readAccess, TraceGeometry productGeometry, TraceAxisPlacement traceAxis, ConnectionForJointElement victimConnection, JointElementProductsWhitelist jointElementProductsWhitelist, out TraceSegmentConnection connection);
}
