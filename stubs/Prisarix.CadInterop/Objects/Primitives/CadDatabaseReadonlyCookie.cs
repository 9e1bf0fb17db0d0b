// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a read-only handle of an open drawing database.
using System;
using Prisarix.CadInterop.Objects.Database;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// An open drawing database as the host hands it to reactors, to read only; known by its id, its
    /// objects kept in the <see cref="CadDatabase"/> of that id.
    /// </summary>
    public sealed class CadDatabaseReadonlyCookie
    {
        public CadDatabaseReadonlyCookie(CadDatabaseId id)
        {
            Id = id ?? throw new ArgumentNullException(nameof(id));
        }

        public CadDatabaseId Id { get; }

        public ObjectId GetDbBlockTableId() => CadDatabase.Of(Id).BlockTableId;

        public ObjectId GetLayerTableId() => CadDatabase.Of(Id).LayerTableId;

        public ObjectId GetLineTypeTableId() => CadDatabase.Of(Id).LineTypeTableId;

        public ObjectId GetTextStyleTableId() => CadDatabase.Of(Id).TextStyleTableId;

        public ObjectId GetNamedObjectsDictionaryId() => CadDatabase.Of(Id).NamedObjectsDictionaryId;

        public ObjectId GetLineTypeContinuousId() => CadDatabase.Of(Id).Get<DbLineTypeTable>(GetLineTypeTableId()).GetAt("Continuous", false);

        public override string ToString() => Id.ToString();
    }
}
