using System;

namespace Eldeza.Infrastructure.Model.Json;

/// <summary>
/// JSON could not be written or read.
/// </summary>
public sealed class JsonException : Exception
{
    public JsonException(string message, Exception? innerException)
        : base(message, innerException)
    {
    }
}
