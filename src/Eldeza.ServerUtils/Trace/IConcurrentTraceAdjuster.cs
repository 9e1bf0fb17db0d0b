using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// Конкурентный регулировщик трубопровода.
/// </summary>
interface IConcurrentTraceAdjuster
{
	/// <summary>
	/// Сдвинуть конец трубопровода, для дальнейшей постобработки, например, вставки соединительного элемента.
	/// Его невозможно сдвинуть в произвольном направлении, если там располагается другой трубопровод используемого типоразмера.
	/// Конец сдвигается вдоль <see cref="ModelsRepository.Objects.IReadOnlyModelObject.OZ">направления Z объекта</see>.
	/// </summary>
	/// <param name="trace"> Экземпляр трассы. </param>
	/// <param name="endDirection"> Направление конца трассы, который сдвигается </param>
	/// <param name="offset"> Смещение. </param>
	void MoveTraceEnd(IProductInstance trace, Vector3 endDirection, SpaceVector offset);

	/// <summary>
	/// Попытаться разделить трассу для вставки соединительного элемента врезкой.
	/// </summary>
	/// <param name="target"> Цель для вставки. </param>
	/// <param name="connectionForJointElement"> Точка присоединения трассы. </param>
	/// <param name="offsetAlongTrace"> Смещение вдоль трассы на новую точку присоединения. </param>
	/// <param name="jointElementTrunkLength"> Длина ствола соединительного элемента. </param>
	/// <param name="writeAccess"> Доступ для записи в хранилище данных. </param>
	bool TrySplitTraceForIncut(
		TargetProductInfo target,
		ConnectionForJointElement connectionForJointElement,
		SpaceVector offsetAlongTrace,
		Distance jointElementTrunkLength,
		RepositoryWriteAccess writeAccess);
}
