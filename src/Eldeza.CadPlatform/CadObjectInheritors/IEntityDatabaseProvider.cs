/*
 * Contract for anything that can hand out its CadDatabaseCookie; the line type and text style
 * converters take it as input.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.ApplicationReactors;

namespace Eldeza.CadPlatform.CadObjectInheritors
{
    [PublicAPI]
    public interface IEntityDatabaseProvider
    {
        CadDatabaseCookie GetDatabase();
    }
}
