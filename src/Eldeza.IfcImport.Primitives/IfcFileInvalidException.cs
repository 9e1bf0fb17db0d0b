/*
 * Exception for an invalid IFC file; it is serializable, and the pipe's binder admits exception
 * types.
 */
using JetBrains.Annotations;

using System.Runtime.Serialization;

namespace Eldeza.IfcImport.Primitives;

[PublicAPI]
[Serializable]
public sealed class IfcFileInvalidException : Exception
{
    public IfcFileInvalidException(string message)
        : base(message)
    {
    }

    public IfcFileInvalidException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    /// <summary>
    /// Used by the formatter when it rebuilds the exception; there are no extra fields to restore.
    /// </summary>
    private IfcFileInvalidException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
