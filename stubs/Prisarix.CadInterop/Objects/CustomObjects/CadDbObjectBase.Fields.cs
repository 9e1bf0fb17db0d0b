// Stand-in for the CAD host's interop library (Prisarix.CadInterop): what a plug-in's custom database object gets from the host and gives it.
using System;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects.CustomObjects
{
    /// <summary>
    /// The host makes a custom object with its context, files its fields out and in through a filer
    /// (DWG and DXF alike) and asks it before it is erased.
    /// </summary>
    public abstract partial class CadDbObjectBase : CadDbObject
    {
        protected CadDbObjectBase(ICadContext context)
        {
            ArgumentNullException.ThrowIfNull(context);
        }

        /// <summary>
        /// The host's handle of the object it makes.
        /// </summary>
        public interface ICadContext;

        /// <summary>
        /// Files the object's fields out, as the host does when it saves the drawing.
        /// </summary>
        public void DwgOut(IDbFiler filer) => DwgOutFields(filer);

        /// <summary>
        /// Files the object's fields in, as the host does when it reads the drawing.
        /// </summary>
        public void DwgIn(IDbFiler filer) => DwgInFields(filer);

        protected void AssertReadEnabled()
        {
            if (!IsReadEnabled)
            {
                throw new InvalidOperationException("The object is not open.");
            }
        }

        protected void AssertWriteEnabled()
        {
            if (!IsWriteEnabled)
            {
                throw new InvalidOperationException("The object is not open for write.");
            }
        }

        protected abstract void DwgInFields(IDbFiler filer);

        protected abstract void DwgOutFields(IDbFiler filer);

        protected abstract void DxfInFields(IDbFiler filer);

        protected abstract void DxfOutFields(IDbFiler filer);

        protected abstract bool PreErase(bool erasing);

        protected abstract void SubErase(bool erasing);

        /// <summary>
        /// The host asks a custom object first (false: the object handles the erase itself and stays), then tells it
        /// before its erased flag changes.
        /// </summary>
        private protected sealed override bool OnErasing(bool erasing)
        {
            if (!PreErase(erasing))
            {
                return false;
            }

            SubErase(erasing);
            return true;
        }

        protected abstract void CopyFrom(ICadDbObject obj);

        /// <summary>
        /// Opens a new object for write once it is in a database.
        /// </summary>
        internal void OpenNew(CadApplication? application) => Open(application!, OpenMode.ForWrite);
    }
}
