// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the filer a custom object's fields go through.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// Reads and writes an object's fields in order.
    /// </summary>
    public interface IDbFiler
    {
        bool TryReadString(out string value);

        void WriteString(string value);

        /// <summary>
        /// Reads a flag.
        /// </summary>
        bool TryReadBool(out bool value);

        /// <summary>
        /// Writes a flag.
        /// </summary>
        void WriteBool(bool value);

        /// <summary>
        /// Reads a 32-bit integer.
        /// </summary>
        bool TryReadInt32(out int value);

        /// <summary>
        /// Writes a 32-bit integer.
        /// </summary>
        void WriteInt32(int value);

        /// <summary>
        /// Reads a 64-bit integer.
        /// </summary>
        bool TryReadInt64(out long value);

        /// <summary>
        /// Writes a 64-bit integer.
        /// </summary>
        void WriteInt64(long value);

        /// <summary>
        /// Reads a number, keeping the value when there is none.
        /// </summary>
        bool TryReadDouble(ref double value);

        /// <summary>
        /// Writes a number.
        /// </summary>
        void WriteDouble(double value);

        /// <summary>
        /// Reads a point, keeping the value when there is none.
        /// </summary>
        bool TryReadPoint3D(ref CadPoint3D value);

        /// <summary>
        /// Writes a point.
        /// </summary>
        void WritePoint3D(CadPoint3D value);

        /// <summary>
        /// Reads a vector, keeping the value when there is none.
        /// </summary>
        bool TryReadVector3D(ref CadVector3D value);

        /// <summary>
        /// Writes a vector.
        /// </summary>
        void WriteVector3D(CadVector3D value);

        /// <summary>
        /// Reads the id of an object the filed one owns hard, keeping the value when there is none.
        /// </summary>
        bool TryReadHardPointerId(ref ObjectId value);

        /// <summary>
        /// Writes the id of an object the filed one owns hard.
        /// </summary>
        void WriteHardPointerId(ObjectId value);

        /// <summary>
        /// Reads an object's id, keeping the value when there is none.
        /// </summary>
        bool TryReadObjectId(ref ObjectId value);

        /// <summary>
        /// Writes an object's id.
        /// </summary>
        void WriteObjectId(ObjectId value);
    }
}
