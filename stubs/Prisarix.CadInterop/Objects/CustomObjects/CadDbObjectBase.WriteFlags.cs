// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's write check that names what the write touches.
using System;

namespace Prisarix.CadInterop.Objects.CustomObjects
{
    public abstract partial class CadDbObjectBase
    {
        /// <summary>
        /// Checks that the object is open for write before a change of its database fields and/or its extended data;
        /// the host records the named parts for undo, the stand-in records no undo of its own.
        /// </summary>
        protected void AssertWriteEnabled(bool isWriteDbEnabled, bool isWriteXDataEnabled)
        {
            if ((isWriteDbEnabled || isWriteXDataEnabled) && !IsWriteEnabled)
            {
                throw new InvalidOperationException("The object is not open for write.");
            }
        }
    }
}
