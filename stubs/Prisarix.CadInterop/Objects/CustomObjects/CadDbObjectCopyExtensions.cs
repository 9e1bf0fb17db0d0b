// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's public copy of one custom object's fields into another.
namespace Prisarix.CadInterop.Objects.CustomObjects
{
    public static class CadDbObjectCopyExtensions
    {
        /// <summary>
        /// Has the object take the fields of the other one, as the host's copy does (the object's
        /// own CopyFrom override decides what is copied).
        /// </summary>
        public static void CopyFrom(this CadDbObjectBase target, ICadDbObject original)
        {
            System.ArgumentNullException.ThrowIfNull(target);
            System.ArgumentNullException.ThrowIfNull(original);
            target.CopyFieldsFrom(original);
        }
    }
}
