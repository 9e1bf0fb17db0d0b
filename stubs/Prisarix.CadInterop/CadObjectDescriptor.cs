// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the descriptor of a custom object class registered with the host.
using System;

namespace Prisarix.CadInterop
{
    /// <summary>
    /// A custom object class the host registered: the plug-in type and the class name it is saved under.
    /// </summary>
    public sealed record CadObjectDescriptor(Type ObjectType, string? DwgClassName);
}
