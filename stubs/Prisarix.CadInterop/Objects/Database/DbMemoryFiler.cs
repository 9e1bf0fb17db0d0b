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
    }
}
