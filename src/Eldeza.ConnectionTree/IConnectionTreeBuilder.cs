using BuildingParts = Eldeza.ModelsRepository.PredefinedFamilies;
using DataProvider = Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ConnectionTree;

/// <summary>
/// Строит деревья подключений от корневых элементов типа <typeparamref name="TRoot"/>.
/// </summary>
/// <typeparam name="TElement">Фасад элементов дерева.</typeparam>
/// <typeparam name="TRoot">Фасад корневых элементов.</typeparam>
public interface IConnectionTreeBuilder<TElement, TRoot>
    where TRoot : TElement
    where TElement : class, BuildingParts.IPredefinedFamilyFacade
{
    /// <summary>
    /// Строит деревья из элементов и точек их врезок в поверхности.
    /// </summary>
    ResultTrees Build(IReadOnlyList<InstanceForConnectionTreeBuilding<TElement>> elements,
        ConstantDictionary<DataProvider.ProductInstanceId, DataProvider.SurfaceIncutPoints> incutPoints);

    /// <summary>
    /// Проверяет, может ли изменение элемента изменить деревья в области.
    /// </summary>
    bool MayAffectTrees(ConnectionTreeRegion region, InstanceForConnectionTreeBuilding<TElement> element,
        DataProvider.SurfaceIncutPoints elementIncutPoints);
}
