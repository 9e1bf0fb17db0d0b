namespace Prisarix.CAE.Db.Space
{
    /// <summary>
    /// Запись базы, размещаемая в пространстве сборки.
    /// </summary>
    public interface IDbSpaceProvider
    {
        /// <summary>
        /// Пространство размещения записи или null, если запись не входит в сборку
        /// </summary>
        IDbSpace? Space { get; }
    }
}
