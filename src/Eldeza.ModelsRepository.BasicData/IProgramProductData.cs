using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Данные о продукте
    /// </summary>
    public interface IProgramProductData
    {
        /// <summary>
        /// ID Продукта
        /// </summary>
        ProductId ProductId { get; }

        /// <summary>
        /// Имя продукта
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Представления документов, в которых продукт присутствует
        /// </summary>
        ConstantList<IProgramViewData> Views { get; }
    }
}
