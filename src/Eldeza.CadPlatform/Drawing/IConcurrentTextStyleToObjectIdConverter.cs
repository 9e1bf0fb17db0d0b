/*
 * Works like the text style id provider, but takes an IEntityDatabaseProvider instead of a
 * database cookie.
 */
using JetBrains.Annotations;
using Eldeza.CadPlatform.CadObjectInheritors;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Drawing
{
    [PublicAPI]
    public interface IConcurrentTextStyleToObjectIdConverter
    {
        ObjectId Convert(IEntityDatabaseProvider databaseProvider, TextStyle textStyle);
    }
}
