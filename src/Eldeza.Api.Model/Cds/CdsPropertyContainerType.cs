namespace Eldeza.Api.Model.Cds
{
    /// <summary>
    /// Тип контейнера, в котором может находиться свойство
    /// </summary>
    public enum CdsPropertyContainerType

    {
        /// <summary>
        /// Типоразмер
        /// </summary>
        Product,

        /// <summary>
        /// Экземпляр
        /// </summary>
        Instance
    }
}
