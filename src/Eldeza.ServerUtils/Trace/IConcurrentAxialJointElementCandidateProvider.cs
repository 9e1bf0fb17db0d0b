using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// Конкурнтый провайдер кандидатов из осевого соединительного элемента.
/// </summary>
interface IConcurrentAxialJointElementCandidateProvider
{
	/// <summary>
	/// Получить кандидатов из осевого соединительного элемента.
	/// </summary>
	/// <param name="readAccess"> Доступ к хранилищу данных в режиме чтения. </param>
	/// <param name="victimConnectionPoint"> Атакуемая точка присоединения. </param>
	/// <param name="traceGeometry"> Геометрия трассы. </param>
	/// <param name="traceConnectionPoint"> Точка присоединения трассы. </param>
	/// <param name="traceAxisPosition"> Глобальная позиция начала осевой линии трассы. </param>
	/// <param name="traceAxisKind"> Вид осевой линии трубопровода. </param>
	/// <param name="canRotateTrace"> Способна ли трасса вжиматься на соединительный элемент под любыми возможными углами, или строго в пределах перпендикуляра к примыкающей грани. </param>
	/// <param name="jointElementProductsWhitelist"> Перечень объектов, которые можно использовать для присоединения трубопровода. </param>
	IEnumerable<AxialJointElement> GetAxialJointElementCandidates(
		IRepositoryReadAccess readAccess,
		ConnectionForJointElement victimConnectionPoint,
		TraceGeometry traceGeometry,
		ConnectionPointParameters traceConnectionPoint,
		Position3D traceAxisPosition,
		TraceAxisKind traceAxisKind,
		bool canRotateTrace,
		JointElementProductsWhitelist jointElementProductsWhitelist);
}
