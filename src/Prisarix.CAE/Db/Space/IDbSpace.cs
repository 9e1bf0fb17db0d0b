namespace Prisarix.CAE.Db.Space
{
    /// <summary>
    /// Пространство размещения устройства: его трансформация относительно сборки.
    /// </summary>
    public interface IDbSpace
    {
        /// <summary>
        /// Трансформация устройства в пространстве сборки
        /// </summary>
        ISpaceItemMatrix3d Transformation { get; }
    }
}
