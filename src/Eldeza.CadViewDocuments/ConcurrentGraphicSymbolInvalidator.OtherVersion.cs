/*
 * Reacts to a CAD database being attached by resolving the view document reference in the
 * environment's transient scope and passing it to the graphic symbol invalidator.
 */
namespace Eldeza.CadViewDocuments;

using Eldeza.GraphicSymbol.Invalidation;
using Eldeza.CadPlatform;
using Eldeza.Container;
using Eldeza.Interceptors;
using Prisarix.CadInterop.Objects.Primitives;

[LifetimeManager(typeof(IConcurrentDatabaseAttachReactor), LifetimeRequirement.Scoped)]
[LoggingInterceptor]
sealed class ConcurrentGraphicSymbolInvalidator(IGraphicSymbolInvalidator invalidator) : IConcurrentDatabaseAttachReactor
{
    public void DatabaseAttached(
        CadEnvironment cadEnvironment,
        CadDatabaseCookie database,
        DwgViewDocumentReference documentReference
    )
    {
        var invalidationTarget = documentReference.Resolve(cadEnvironment.TransientScope);

        if (invalidator.Invalidate(invalidationTarget))
        {
            return;
        }

        // A false result from the invalidator is turned into an InvalidOperationException with no
        // message.
        throw new InvalidOperationException();
    }
}
