/*
 * Holds a symbol's description and category as a custom database object and persists them in
 * drawings. DWG and DXF filing both write the description and then the category, and read them
 * back in that order. A value that cannot be read falls back to an empty string. Getters and
 * setters check the object's open mode, and setters reject null, so neither field ever holds null.
 */
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadObjectInheritors.Attributes;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadGraphicSymbolObject
{
    [CadDbObjectInheritor(DwgClassName = "Galmeria.CadGraphicSymbolObject.GraphicSymbolObject")]
    internal sealed class GraphicSymbolObject : CadDbObjectBase
    {
        private string _description = string.Empty;
        private string _category = string.Empty;

        public GraphicSymbolObject(CadDbObjectBase.ICadContext context)
            : base(context)
        {
            Guard.ThrowIf.Argument.IsNull(context);
        }

        public string Description
        {
            get
            {
                AssertReadEnabled();
                return _description;
            }

            set
            {
                AssertWriteEnabled();
                Guard.ThrowIf.Argument.IsNull(value);
                _description = value;
            }
        }

        public string Category
        {
            get
            {
                AssertReadEnabled();
                return _category;
            }

            set
            {
                AssertWriteEnabled();
                Guard.ThrowIf.Argument.IsNull(value);
                _category = value;
            }
        }

        protected override void DwgInFields(IDbFiler filer)
        {
            Guard.ThrowIf.Argument.IsNull(filer);

            AssertWriteEnabled();

            // Reading is positional: the first string becomes the description and the second the
            // category, matching DwgOutFields, and a missing value becomes empty instead of
            // failing the load.
            _description = filer.TryReadString(out string readDescription) ? readDescription : string.Empty;
            _category = filer.TryReadString(out string readCategory) ? readCategory : string.Empty;
        }

        protected override void DwgOutFields(IDbFiler filer)
        {
            Guard.ThrowIf.Argument.IsNull(filer);

            AssertReadEnabled();

            filer.WriteString(_description);
            filer.WriteString(_category);
        }

        protected override void DxfInFields(IDbFiler filer)
        {
            Guard.ThrowIf.Argument.IsNull(filer);

            // DXF filing reuses the DWG layout, so both formats keep the same two-field order.
            DwgInFields(filer);
        }

        protected override void DxfOutFields(IDbFiler filer)
        {
            Guard.ThrowIf.Argument.IsNull(filer);

            // Writing goes through DwgOutFields, so the object must be open for read here as well.
            DwgOutFields(filer);
        }

        protected override bool PreErase(bool erasing)
        {
            AssertReadEnabled();

            return true;
        }

        protected override void SubErase(bool erasing)
        {
        }

        protected override void CopyFrom(ICadDbObject obj)
        {
            Guard.ThrowIf.Argument.IsNull(obj);

            AssertWriteEnabled();

            // The cast throws InvalidCastException for any other object type, and reading other's
            // properties runs its read check, so the source must be open for read.
            GraphicSymbolObject other = (GraphicSymbolObject)(object)obj;

            _description = other.Description;
            _category = other.Category;
        }
    }
}
