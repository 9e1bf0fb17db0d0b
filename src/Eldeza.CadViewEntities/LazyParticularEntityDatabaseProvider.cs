using Eldeza.CadPlatform.CadObjectInheritors;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities
{
    /// <summary>
    /// Lazy provider that needs actual  object to  transition to provided object
    /// </summary>
    internal sealed class LazyParticularEntityDatabaseProvider: IEntityDatabaseProvider
    {
        /// <summary>
        /// The entity is held and asked for its database on every call, so the result follows
        /// whatever database the entity belongs to at that moment.
        /// </summary>
        private readonly ICadDbEntity _entity;

       
        #region Constructors

        /// <summary>
        /// Initializes an instance of LazyParticularEntityDatabaseProvider class
        /// </summary>
        /// <param name="entity">target entity </param>
        public LazyParticularEntityDatabaseProvider(ICadDbEntity entity)
        {
            Guard.ThrowIf.Argument.IsNull(entity, nameof(entity));
            _entity = entity;

        }

        #endregion

        #region Implementation of IEntityDatabaseProvider

        /// <summary>
        /// Gets database instance
        /// </summary>
        /// <returns>Database</returns>
        public CadDatabaseCookie GetDatabase()
        {
            // Nothing is cached here; each call goes to the entity.
            return _entity.GetDatabase();
        }

        #endregion
    }
}
