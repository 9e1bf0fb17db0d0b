namespace Eldeza.ProjectExplorer.ViewModels
{
    using Eldeza.FamiliesExplorer;
    using Eldeza.ProjectExplorer.ViewModels.TreeItems;
    using Prisarix.Collections.WriteProtected.Constant.Dictionary;
    using System.Collections.Generic;

    /// <summary>
    /// Сборщик карт, сопоставляющих категории семейств их элементам в дереве семейств.
    /// </summary>
    public sealed class FamiliesCategoriesMapBuilder
    {
        /// <summary>
        /// Категории семейств, для которых строится сопоставление элементам в дереве семейств.
        /// </summary>
        private readonly List<FamilyCategory> _categories = new();

        /// <summary>
        /// Добавляет категории семейств.
        /// </summary>
        /// <param name="categories">Категории семейств.</param>
        /// <returns>Текущий построитель карт категорий семейств, чтобы можно было использовать дальше.</returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="categories"/> равен <see langword="null"/>.
        /// </exception>
        public FamiliesCategoriesMapBuilder With(IReadOnlyList<FamilyCategory> categories)
        {
            Guard.ThrowIf.Argument.IsNull(categories);

            // Repeated calls accumulate categories; a category added twice reaches Build as a
            // duplicate key.
            _categories.AddRange(categories);

            return this;
        }

        /// <summary>
        /// Создаёт карту типов категорий семейств и сопоставляемых им элементов в семействах.
        /// </summary>
        /// <returns>Карта категорий семейств и сопоставляемых им элементов в дереве семейств.</returns>
        public Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<FamilyCategory, FamilyCategoryTreeItem> Build()
        {
            // Each category maps to its own new tree item, which carries only the category name.
            return _categories.ToConstantDictionary(
                category => category,
                category => new FamilyCategoryTreeItem(category.Name));
        }
    }
}
