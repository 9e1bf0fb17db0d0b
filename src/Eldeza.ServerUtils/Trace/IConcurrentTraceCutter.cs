using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// Конкурентный разрезатель трубопровода.
/// </summary>
public interface IConcurrentTraceCutter
{
	/// <summary>
	/// Произвести поперечную врезку объекта в трасбопровод.
	/// Предполагается, что объект имеет только одну ручку.
	/// </summary>
	/// <param name="writeAccess"> Доуступ к хранилищу данных на запись. </param>
	/// <param name="workProductId"> Идентификатор рабочего продукта. </param>
	/// <param name="viewId"> Вид, в котором находится объект. </param>
	/// <param name="grips"> Ручки. </param>
	/// <param name="transformationForGrips"> Трансформация для ручек. </param>
	/// <param name="traceId"> Идентификатор трубопровода, куда произведена врезка. </param>
	bool TryTransverselyIncutObjectToTrace(
		RepositoryWriteAccess writeAccess,
		ProductInstanceId workProductId,
		ViewId viewId,
		ReadOnlyList<InstanceGrip> grips,
		TransformationMatrix transformationForGrips,
		out ProductInstanceId traceId);
}
