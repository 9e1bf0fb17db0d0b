using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ProductCategorization.Ui;

/// <summary>
/// Провайдер значений сортировки для иерархии проекта.
/// </summary>
public static class ProjectHierarchyOrderProvider
{
    /// <summary>
    /// Возвращает провайдер иерархии проекта.
    /// </summary>
    public static readonly ConstantDictionary<CategoryName, int> ProjectHierarchyOrder = ConstantDictionary.Create(
                                                    (BuiltInCategories.BuildingConstructions, -4),
                                                    (BuiltInCategories.LevelConstructions, -3),
                                                    (BuiltInCategories.CustomConstructions, -2),
                                                    (BuiltInCategories.IfcModelAggregatingProducts, -1),
                                                    (BuiltInCategories.Designed, 1),
                                                    (BuiltInCategories.Rooms, 2),
                                                    (BuiltInCategories.Systems, 3),
                                                    (BuiltInCategories.ConnectionPoints, 4),
                                                    (BuiltInCategories.Repeater, 5),
                                                    (BuiltInCategories.Cataloged, 6),
                                                    (BuiltInCategories.Products, 7),
                                                    (BuiltInCategories.ImportedFromIFC, 8),
                                                    (BuiltInCategories.Graphics, 9));
}
