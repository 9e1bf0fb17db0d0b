using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Данные о представлении
    /// </summary>
    public interface IProgramViewData
    {
        /// <summary>
        /// ID Представления
        /// </summary>
        ViewId ViewId { get; }

        /// <summary>
        /// Имя представления
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Признак того, что идет проекция на это представление
        /// </summary>
        bool ShowProjection { get; }
    }
}
