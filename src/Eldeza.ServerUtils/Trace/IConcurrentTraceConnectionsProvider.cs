using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// Конкурентный предоставитель информации о присоединениях трассы к соединительному элементу соответствующего диаметра.
/// </summary>
public interface IConcurrentTraceConnectionsProvider
{
	/// <summary>
	/// Проверить, возможно присоединить трассу к соединительному элементу напрямик фиттингами.
	/// </summary>
	/// <param name="victimConnectionPoint"> Атакуемая точка присоединения. </param>
	/// <param name="traceGeometry"> Геометрия трассы. </param>
	/// <param name="traceAxisKind"> Вид осевой линии трубопровода. </param>
	/// <param name="traceAxisPosition"> Глобальная позиция начала осевой линии трассы. </param>
	/// <param name="canRotateTrace"> Способна ли трасса вжиматься на соединительный элемент под любыми возможными углами, или строго в пределах перпендикуляра к примыкающей грани. </param>
	bool CanConnectDirectly(ConnectionForJointElement victimConnectionPoint, TraceGeometry traceGeometry, TraceAxisKind traceAxisKind, Position3D traceAxisPosition, bool canRotateTrace);

	/// <summary>
	/// Попробовать выбрать соединительный элемент на точке присоединения, с которой возможно присоединить трассу заданной геометрии.
	/// </summary>
	/// <param name="readAccess"> Доступ к хранилищу данных в режиме чтения. </param>
	/// <param name="victimConnectionPoint"> Атакуемая точка присоединения. </param>
	/// <param name="traceGeometry"> Геометрия трассы. </param>
	/// <param name="traceAxisKind"> Вид осевой линии трубопровода. </param>
	/// <param name="traceAxisPosition"> Глобальная позиция начала осевой линии трассы. </param>
	/// <param name="jointElementProductsWhitelist"> Перечень объектов, которые можно использовать для присоединения трубопровода. </param>
	/// <param name="canRotateTrace"> Способна ли трасса вжиматься на соединительный элемент под любыми возможными углами, или строго в пределах перпендикуляра к примыкающей грани. </param>
	/// <param name="selectedJointElement"> Выбранный соединительный элемент. </param>
	bool TrySelectJointElement(
		IRepositoryReadAccess readAccess,
		ConnectionForJointElement victimConnectionPoint,
		TraceGeometry traceGeometry,
		TraceAxisKind traceAxisKind,
		Position3D traceAxisPosition,
		JointElementProductsWhitelist jointElementProductsWhitelist,
		bool canRotateTrace,
		out JointElementPlacement selectedJointElement);

	/// <summary>
	/// Получить подходящие соединительные элементы, на которых возможно присоединить трассу заданной геометрии.
	/// </summary>
	/// <param name="readAccess"> Доступ к хранилищу данных в режиме чтения. </param>
	/// <param name="victimConnectionPoint"> Атакуемая точка присоединения. </param>
	/// <param name="traceGeometry"> Геометрия трассы. </param>
	/// <param name="traceAxisKind"> Вид осевой линии трубопровода. </param>
	/// <param name="traceAxisPosition"> Глобальная позиция начала осевой линии трассы. </param>
	/// <param name="canRotateTrace"> Способна ли трасса вжиматься на соединительный элемент под любыми возможными углами, или строго в пределах перпендикуляра к примыкающей грани. </param>
	ConstantList<JointElementPlacement> GetFeasibleJointElements(IRepositoryReadAccess readAccess, ConnectionForJointElement victimConnectionPoint, TraceGeometry traceGeometry, TraceAxisKind traceAxisKind, Position3D traceAxisPosition, bool canRotateTrace);
}
