/*
 * Base for entry payloads; subclasses supply Message, which ToString also returns.
 */
namespace Eldeza.Api.Model.Output;

public abstract class OutputPayload
{
    public abstract string Message { get; }

    public override string ToString() => Message;
}
