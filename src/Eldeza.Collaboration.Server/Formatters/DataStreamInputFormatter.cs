/*
 * Deserializes binary request bodies into Branch, Commit, Transaction or TransactionId models, or
 * into an IEnumerable of one of these. The constructor builds two lookup tables from the injected
 * serializers. CanReadType consults those tables. ReadRequestBodyAsync buffers the body, picks a
 * reader by model type, and fails when bytes remain unread after deserializing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.DataStream;
using Microsoft.AspNetCore.Mvc.Formatters;
using Microsoft.Extensions.Primitives;
using Eldeza.Collaboration.Serialization;
using Eldeza.Collaboration.VCS;
using Eldeza.Collaboration.VCS.Extensions;

namespace Eldeza.Collaboration.Server.Formatters;

public sealed class DataStreamInputFormatter : InputFormatter
{
	private readonly IConcurrentBinaryDataStreamFactory _dataStreamFactory;
    /// <summary>
    /// Maps each supported type to a reader that consumes exactly one item from the stream.
    /// </summary>
    private readonly IReadOnlyDictionary<Type, Func<IDataStream, object>> _readers;
	/// <summary>
	/// Keyed by element type rather than by list type; each entry reads items until the stream is
	/// exhausted.
	/// </summary>
	private readonly IReadOnlyDictionary<Type, Func<IDataStream, object>> _listReaders;

	public DataStreamInputFormatter(IConcurrentBinaryDataStreamFactory dataStreamFactory, IBranchesSerializer branchesSerializer,
		ICommitsSerializer commitsSerializer, ITransactionsSerializer transactionsSerializer)
	{
		Guard.ThrowIf.Argument.IsNull(dataStreamFactory);
		Guard.ThrowIf.Argument.IsNull(branchesSerializer);
		Guard.ThrowIf.Argument.IsNull(commitsSerializer);
		Guard.ThrowIf.Argument.IsNull(transactionsSerializer);

		_dataStreamFactory = dataStreamFactory;
		_readers = new Dictionary<Type, Func<IDataStream, object>>
		{
			[typeof(Branch)] = branchesSerializer.Deserialize,
			[typeof(Commit)] = commitsSerializer.Deserialize,
			[typeof(Transaction)] = transactionsSerializer.Deserialize,
			[typeof(TransactionId)] = stream => stream.DeserializeTransactionId(),
		};
		_listReaders = new Dictionary<Type, Func<IDataStream, object>>
		{
			[typeof(Branch)] = stream => DeserializeList(branchesSerializer.Deserialize, stream),
			[typeof(Commit)] = stream => DeserializeList(commitsSerializer.Deserialize, stream),
			[typeof(Transaction)] = stream => DeserializeList(transactionsSerializer.Deserialize, stream),
			[typeof(TransactionId)] = stream => DeserializeList(VCSSerializerExtensions.DeserializeTransactionId, stream),
		};
		// Only requests declared as application/octet-stream are offered to this formatter.
		SupportedMediaTypes.Add("application/octet-stream");
	}

	protected override bool CanReadType(Type type)
	{
		Guard.ThrowIf.Argument.IsNull(type);

		if (_readers.ContainsKey(type))
		{
			return true;
		}

		// Only a type that is exactly IEnumerable<T> yields an element type, so List<T> or T[]
		// models are not readable here.
		var elementType = TryGetEnumerableElementType(type);
		var result = elementType is not null && _readers.ContainsKey(elementType);
		return result;
	}

	public override async Task<InputFormatterResult> ReadRequestBodyAsync(InputFormatterContext context)
	{
		Guard.ThrowIf.Argument.IsNull(context);

		var requestBody = context.HttpContext.Request.Body;
		Guard.ThrowIf.Variable.IsNull(requestBody);
		// The body is buffered in memory so the data stream has a known Length, which the
		// end-of-data checks below compare against Position.
		var memoryStream = new MemoryStream();
		await requestBody.CopyToAsync(memoryStream).ConfigureAwait(false);
		memoryStream.Seek(0, SeekOrigin.Begin);

		using var dataStream = _dataStreamFactory.CreateDataStream(memoryStream);

        var modelType = context.ModelType;
		var modelElementType = TryGetEnumerableElementType(modelType);
        Func<IDataStream, object> deserializer;
        // The list check comes first because IEnumerable<T> is never a key in _readers.
        if (modelElementType is not null)
        {
	        // A missing reader throws before the try block, so this exception is not turned into a
	        // model error.
	        if (!_listReaders.TryGetValue(modelElementType, out deserializer))
	        {
		        throw new NotSupportedException(modelElementType.FullName);
	        }
        }
        else if (!_readers.TryGetValue(modelType, out deserializer))
        {
	        throw new NotSupportedException(modelType.FullName);
        }

        try
        {
            var result = deserializer(dataStream);
            // Leftover bytes mean malformed input: a 40-byte body whose Commit read stops at byte
            // 32 fails here.
            if (dataStream.Position != dataStream.Length)
            {
            	context.ModelState.TryAddModelError(context.ModelName, "Unexpected data format");
                return InputFormatterResult.Failure();
            }
            return InputFormatterResult.Success(result);
        }
        catch (Exception e)
        {
            // Any deserializer exception is reported as a model-state error on the model name
            // instead of propagating.
            context.ModelState.TryAddModelError(context.ModelName, e.Message);
            return InputFormatterResult.Failure();
        }
	}

	private IReadOnlyList<T> DeserializeList<T>(Func<IDataStream, T> atomicDeserializer, IDataStream stream)
	{
		var result = new List<T>();
		// An empty body yields an empty list rather than a failure.
		while (stream.Position != stream.Length)
		{
			result.Add(atomicDeserializer(stream));
		}

		return result;
	}

	private Type? TryGetEnumerableElementType(Type type)
	{
		// IEnumerable<> has one type parameter, so the first generic argument is the element type.
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>))
		{
			return type.GetGenericArguments().First();
		}

		return null;
	}
}
