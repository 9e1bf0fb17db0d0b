namespace Prisarix.Graphic.Interfaces
{
    /// <summary>
    /// Запись базы с трёхмерным представлением.
    /// </summary>
    public interface IDbGraphicProvider
    {
        /// <summary>
        /// Трёхмерное представление записи
        /// </summary>
        IDbGraphic? Db3dView { get; }
    }
}
