// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the filer the host files objects through.
using System;
using System.Collections.Generic;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects.Database
{
    /// <summary>
    /// Keeps the written fields in memory and reads them back in the order they were written.
    /// </summary>
    public sealed class DbMemoryFiler : IDbFiler
    {
        private readonly List<object> _fields = new();
        private int _position;

        public IReadOnlyList<object> Fields => _fields;

        public bool TryReadString(out string value)
        {
            if (_position < _fields.Count && _fields[_position] is string field)
            {
                _position++;
                value = field;
                return true;
            }

            value = string.Empty;
            return false;
        }

        public void WriteString(string value)
        {
            ArgumentNullException.ThrowIfNull(value);
            _fields.Add(value);
        }

        public bool TryReadBool(out bool value) => TryRead(out value);

        public void WriteBool(bool value) => _fields.Add(value);

        public bool TryReadInt32(out int value) => TryRead(out value);

        public void WriteInt32(int value) => _fields.Add(value);

        public bool TryReadInt64(out long value) => TryRead(out value);

        public void WriteInt64(long value) => _fields.Add(value);

        public bool TryReadDouble(ref double value) => TryReadInto(ref value);

        public void WriteDouble(double value) => _fields.Add(value);

        public bool TryReadPoint3D(ref CadPoint3D value) => TryReadInto(ref value);

        public void WritePoint3D(CadPoint3D value) => _fields.Add(value);

        public bool TryReadVector3D(ref CadVector3D value) => TryReadInto(ref value);

        public void WriteVector3D(CadVector3D value) => _fields.Add(value);

        public bool TryReadHardPointerId(ref ObjectId value) => TryReadInto(ref value);

        public void WriteHardPointerId(ObjectId value) => _fields.Add(value);

        public bool TryReadObjectId(ref ObjectId value) => TryReadInto(ref value);

        public void WriteObjectId(ObjectId value) => _fields.Add(value);

        private bool TryRead<T>(out T value)
        {
            if (_position < _fields.Count && _fields[_position] is T field)
            {
                _position++;
                value = field;
                return true;
            }

            value = default!;
            return false;
        }

        /// <summary>Reads the next field into the value, which keeps what it held when the field is of another type.</summary>
        private bool TryReadInto<T>(ref T value)
        {
            if (!TryRead<T>(out var field))
            {
                return false;
            }

            value = field;
            return true;
        }
    }
}
