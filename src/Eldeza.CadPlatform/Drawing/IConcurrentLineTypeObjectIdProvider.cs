/*
 * Maps a LineType to an ObjectId inside a given CadDatabaseCookie.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Drawing
{
    [PublicAPI]
    public interface IConcurrentLineTypeObjectIdProvider
    {
        ObjectId GetLineTypeIdOrDefault(CadDatabaseCookie database, LineType lineType);
    }
}
