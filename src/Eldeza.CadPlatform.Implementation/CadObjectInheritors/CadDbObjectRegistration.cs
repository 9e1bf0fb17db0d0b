/*
 * Wraps the CadObjectDescriptor that the CAD register returns when a database object type is
 * added. Null is rejected, so Descriptor is always set.
 */
using Prisarix.CadInterop;

namespace Eldeza.CadPlatform.Implementation.CadObjectInheritors
{
    internal sealed class CadDbObjectRegistration
    {
        internal CadDbObjectRegistration(CadObjectDescriptor descriptor)
        {
            Guard.ThrowIf.Argument.IsNull(descriptor, nameof(descriptor));

            Descriptor = descriptor;
        }

        internal CadObjectDescriptor Descriptor { get; }
    }
}
