namespace Prisarix.Graphic.Interfaces
{
    /// <summary>
    /// Запись базы с графикой (условным обозначением или 3D-видом) устройства.
    /// </summary>
    public interface IDbGraphic
    {
        /// <summary>
        /// Имя графики
        /// </summary>
        string DbName { get; }
    }
}
