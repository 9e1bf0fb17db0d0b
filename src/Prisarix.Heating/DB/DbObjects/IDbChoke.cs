/*
 * Exposes a choke's position so that property filters can test it.
 */
namespace Prisarix.Heating.DB.DbObjects
{
    public interface IDbChoke
    {
        #region Properties

        /// <summary>
        /// Позиция штуцера
        /// </summary>
        ChokeIds ChokeId { get; set; }

        #endregion
    }
}
