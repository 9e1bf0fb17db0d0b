/*
 * Adapts Newtonsoft.Json to the IJsonSerializer interface. One JsonSerializer, set up once with
 * the given converters and indented output, handles every call. Any Newtonsoft JsonException is
 * rethrown as the infrastructure JsonException, with the original kept as the inner exception.
 * String input is wrapped in a StringReader and sent through the reader overload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Eldeza.Infrastructure.Model.Json;
using Prisarix.Extensions;
using Newtonsoft.Json;
using NJsonException = Newtonsoft.Json.JsonException;

namespace Eldeza.ModelsRepository.DataProvider;

internal sealed class NewtonsoftJsonSerializer : IJsonSerializer
{
    private const Formatting SerializerFormating = Formatting.Indented;

    private readonly JsonSerializer _serializer = new JsonSerializer();

    /// <exception cref="ArgumentNullException">Thrown when <paramref name="converters"/> is null.</exception>
    public NewtonsoftJsonSerializer(IEnumerable<JsonConverter> converters)
    {
        Guard.ThrowIf.Argument.IsNull(converters);

        _serializer.Converters.AddRange(converters);

        _serializer.Formatting = SerializerFormating;
    }

    /// <exception cref="ArgumentNullException">Thrown when <paramref name="value"/> is null or <paramref name="textWriter"/> is null.</exception>
    public void Serialize(TextWriter textWriter, object value)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(textWriter);

        ExecuteActionWithExceptionWrapping(() => _serializer.Serialize(textWriter, value));
    }

    public T Deserialize<T>(TextReader reader)
    {
        Guard.ThrowIf.Argument.IsNull(reader);
        // The reader is not disposed here; the caller keeps ownership of it.
        return (T)Deserialize(reader, typeof(T));
    }

    /// <exception cref="ArgumentNullException">Thrown when <paramref name="body"/> is null.</exception>
    public T Deserialize<T>(string body)
    {
        Guard.ThrowIf.Argument.IsNull(body);

        using (var reader = new StringReader(body))
        {
            return Deserialize<T>(reader);
        }
    }

    private object Deserialize(TextReader reader, Type objectType)
    {
        object result = null;

        ExecuteActionWithExceptionWrapping(() => result = _serializer.Deserialize(reader, objectType));

        // A null result, which Newtonsoft returns for the JSON literal null or for empty input, is
        // reported as a failure instead of being returned.
        return result ?? throw new Eldeza.Infrastructure.Model.Json.JsonException("Deserialization failed.", null);
    }            

    /// <summary>
    /// Only Newtonsoft JsonException and its subclasses are wrapped; other exceptions pass through
    /// unchanged.
    /// </summary>
    private static void ExecuteActionWithExceptionWrapping(Action action)
    {
        try
        {
            action();
        }
        catch (NJsonException ex)
        {
            throw new Eldeza.Infrastructure.Model.Json.JsonException(ex.Message, ex);
        }
    }
}
