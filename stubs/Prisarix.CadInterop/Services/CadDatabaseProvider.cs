// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host service that hands out databases.
using System;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    public sealed class CadDatabaseProvider
    {
        /// <summary>
        /// The handle of the database with the id; every id names an in-memory database in the stand-in.
        /// </summary>
        public bool TryProvide(CadDatabaseId id, out CadDatabaseCookie database)
        {
            ArgumentNullException.ThrowIfNull(id);
            database = new CadDatabaseCookie(id);
            return true;
        }
    }
}
