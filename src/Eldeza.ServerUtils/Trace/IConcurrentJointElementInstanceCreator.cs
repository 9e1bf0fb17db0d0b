using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.Connection;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// Конкурентный создатель экземпляра продукта-соединительного элемента.
/// </summary>
public interface IConcurrentJointElementInstanceCreator
{
    /// <summary>
    /// Создать экземпляр соединительного элемента.
    /// </summary>
    /// <param name="target"> Цель для присоединения.</param>
    /// <param name="writeAccess"> Доуступ к хранилищу данных на запись.</param>
    /// <param name="jointElementProductId"> Идентификатор продукта-соединительного элемента.</param>
    /// <param name="jointElementTransformation"> Трансформация продукта-соединительного элемента.</param>
    /// <param name="connection"> Сторона трубопровода, которая атакуется.</param>
    /// <param name="instance"> Экземпляр соединительного элемента.</param>
    bool TryCreate(TargetProductInfo target, RepositoryWriteAccess writeAccess, ModelId jointElementProductId, TransformationMatrix jointElementTransformation, ConnectionForJointElement connection, [MaybeNullWhen(false)] out IProductInstance instance);
}
