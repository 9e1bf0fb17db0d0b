// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the attribute definition, a tagged text place in a
// block (a stamp frame block marks where its tables go by them).
using System;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>An attribute definition: its tag, its position and its rotation (radians) in its block.</summary>
    public interface IDbAttributeDefinition : ICadDbEntity
    {
        string? Tag { get; }

        CadPoint3D Position { get; }

        double Rotation { get; }
    }

    internal sealed class DbAttributeDefinition(string tag, CadPoint3D position, double rotation) : CadDbEntity, IDbAttributeDefinition
    {
        public string? Tag { get; } = tag;

        public CadPoint3D Position { get; } = position;

        public double Rotation { get; } = rotation;
    }
}

namespace Prisarix.CadInterop.Objects
{
    public static partial class CadPrimitivesFactory
    {
        /// <summary>Makes the entry an attribute definition of the tag at the position, turned by the rotation (radians).</summary>
        public static DbNewPrimitive<IDbAttributeDefinition> CreateAttributeDefinition(DbBlockTableRecordEntry<IDbAttributeDefinition> entry, string tag,
            CadPoint3D position, double rotation)
        {
            ArgumentNullException.ThrowIfNull(entry);
            ArgumentNullException.ThrowIfNull(tag);
            return new DbNewPrimitive<IDbAttributeDefinition>(entry.Record, new DbAttributeDefinition(tag, position, rotation));
        }
    }
}
