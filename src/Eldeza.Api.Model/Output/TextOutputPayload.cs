using Prisarix.Common.Guard;

namespace Eldeza.Api.Model.Output;

/// <summary>
/// A diagnostic entry's payload that is plain text.
/// </summary>
public sealed class TextOutputPayload : OutputPayload
{
    public TextOutputPayload(string message)
    {
        Guard.ThrowIf.Argument.IsNull(message);
        Message = message;
    }

    /// <inheritdoc />
    public override string Message { get; }
}
