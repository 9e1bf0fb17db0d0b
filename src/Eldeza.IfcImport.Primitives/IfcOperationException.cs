using JetBrains.Annotations;

namespace Eldeza.IfcImport.Primitives;

/// <summary>
/// Defines an exception thrown when operations on an IFC model fail.
/// </summary>
[PublicAPI]
public sealed class IfcOperationException : Exception
{
    /// <summary>
    /// Initializes a new instance of the <see cref="IfcOperationException" /> class.
    /// </summary>
    /// <param name="message"> The message. </param>
    public IfcOperationException(string message)
        : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="IfcOperationException" /> class.
    /// </summary>
    /// <param name="message"> The message. </param>
    /// <param name="innerException"> The inner exception. </param>
    public IfcOperationException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
