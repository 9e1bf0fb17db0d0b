using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ConnectionTree;

/// <summary>
/// Экземпляр любого элемента.
/// </summary>
/// <typeparam name="T">Фасад Семейства.</typeparam>
/// <param name="Element">Фасад, соответствующего Семейства.</param>
/// <param name="Id">Идентификатор элемента.</param>
/// <param name="Transformation">Матрица преобразования элемента.</param>
public readonly record struct InstanceForConnectionTreeBuilding<T>(
    T Element,
    ProductInstanceId Id,
    TransformationMatrix Transformation)
    where T : class, IPredefinedFamilyFacade;
