// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's copy of a custom object's fields in a deep clone.
using Prisarix.CadInterop.Objects.Database;

namespace Prisarix.CadInterop.Objects.CustomObjects
{
    public abstract partial class CadDbObjectBase
    {
        /// <summary>
        /// Has the object take the fields of the original it is a copy of, as the host does in a deep clone.
        /// </summary>
        internal void CopyFieldsFrom(ICadDbObject original) => CopyFrom(original);
    }
}
