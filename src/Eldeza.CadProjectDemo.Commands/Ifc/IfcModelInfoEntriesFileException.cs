/*
 * Signals a failure reading, writing or deleting the model info file, carrying a reason category
 * and a required inner exception, with an empty message.
 */
namespace Eldeza.CadProjectDemo.Commands.Ifc;

public sealed class IfcModelInfoEntriesFileException : Exception
{
    public IfcModelInfoEntriesFileException(IfcModelInfoEntriesFileExceptionReason exceptionReason, Exception innerException)
        : base(string.Empty, innerException)
    {
        Guard.ThrowIf.Argument.IsNull(innerException, nameof(innerException));

        ExceptionReason = exceptionReason;
    }

    public IfcModelInfoEntriesFileExceptionReason ExceptionReason { get; }
}
