using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Connection;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// Both methods report failure through their return value; the inserted instance is set only when
/// they return true.
/// </summary>
public interface IConcurrentJointElementInserter
{
	/// <summary>
	/// Вставить соединительный элемент в трассу.
	/// </summary>
	/// <param name="target"> Местонахождение соединительного элемента. </param>
	/// <param name="writeAccess"> Доуступ к хранилищу данных на запись. </param>
	/// <param name="jointElement"> Соединительный элемент. </param>
	/// <param name="victimConnection"> Сторона трубопровода, которая атакуется. </param>
	/// <param name="jointElementInstance"> Вставленный экземпляр соединительного элемента. </param>
	bool TryInsert(TargetProductInfo target, RepositoryWriteAccess writeAccess, JointElement jointElement, ConnectionForJointElement? victimConnection, [MaybeNullWhen(false)] out IProductInstance jointElementInstance);

	/// <summary>
	/// Вставить соединительный элемент между двумя трассами.
	/// </summary>
	/// <param name="target"> Местонахождение соединительного элемента. </param>
	/// <param name="writeAccess"> Доуступ к хранилищу данных на запись. </param>
	/// <param name="jointElement"> Соединительный элемент. </param>
	/// <param name="victimConnection"> Сторона трубопровода, которая атакуется. </param>
	/// <param name="insertedTraceConnection"> Сторона вставляемой трассы, которая атакуется. </param>
	/// <param name="jointElementInstance"> Вставленный экземпляр соединительного элемента. </param>
	bool TryInsertBetween(TargetProductInfo target, RepositoryWriteAccess writeAccess, JointElement jointElement, ConnectionForJointElement victimConnection, ConnectionForJointElement insertedTraceConnection, [MaybeNullWhen(false)] out IProductInstance jointElementInstance);
}
