/*
 * Maps a TextStyle to an ObjectId inside a given CadDatabaseCookie.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Drawing
{
    [PublicAPI]
    public interface IConcurrentTextStyleObjectIdProvider
    {
        ObjectId GetTextStyleIdOrDefault(CadDatabaseCookie database, TextStyle textStyle);
    }
}
