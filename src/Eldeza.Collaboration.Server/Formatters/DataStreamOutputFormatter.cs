/*
 * Writes branches, commits, transactions and longs into a response body in the binary data stream
 * format. It writes either a single value or a value declared as IEnumerable of one of those
 * types, element after element. One lookup from type to writer drives both CanWriteType, which MVC
 * calls to choose this formatter, and WriteResponseBodyAsync. The whole body is built in memory
 * first; then its length is set and it is copied to the response.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Collaboration.Serialization;
using Eldeza.Collaboration.VCS;
using Eldeza.DataStream;
using Microsoft.AspNetCore.Mvc.Formatters;

namespace Eldeza.Collaboration.Server.Formatters;

/// <summary>
/// Пишет ответ в двоичный поток данных: пара к <see cref="DataStreamInputFormatter"/>.
/// Значение сериализуется писателем его типа; список, объявленный как IEnumerable&lt;T&gt;,
/// пишется элементами подряд писателем типа T.
/// </summary>
public sealed class DataStreamOutputFormatter : OutputFormatter
{
	private readonly IConcurrentBinaryDataStreamFactory _dataStreamFactory;
	private readonly IReadOnlyDictionary<Type, Action<IDataStream, object>> _writers;

	public DataStreamOutputFormatter(IConcurrentBinaryDataStreamFactory dataStreamFactory, IBranchesSerializer branchesSerializer,
		ICommitsSerializer commitsSerializer, ITransactionsSerializer transactionsSerializer)
	{
		Guard.ThrowIf.Argument.IsNull(dataStreamFactory);
		Guard.ThrowIf.Argument.IsNull(branchesSerializer);
		Guard.ThrowIf.Argument.IsNull(commitsSerializer);
		Guard.ThrowIf.Argument.IsNull(transactionsSerializer);

		_dataStreamFactory = dataStreamFactory;
		// Types are matched exactly, not by assignability, so each supported type needs its own
		// entry here.
		_writers = new Dictionary<Type, Action<IDataStream, object>>
		{
			[typeof(Branch)] = (stream, value) => branchesSerializer.Serialize(stream, (Branch)value),
			[typeof(Commit)] = (stream, value) => commitsSerializer.Serialize(stream, (Commit)value),
			[typeof(Transaction)] = (stream, value) => transactionsSerializer.Serialize(stream, (Transaction)value),
			[typeof(long)] = (stream, value) => stream.SerializeLong((long)value),
		};
		SupportedMediaTypes.Add("application/octet-stream");
	}

	protected override bool CanWriteType(Type? type)
	{
		Guard.ThrowIf.Argument.IsNull(type);

		// For example, IEnumerable<Commit> is not found here, then resolves to Commit below and is
		// accepted. List<Commit> fails both checks and is refused.
		if (_writers.ContainsKey(type))
		{
			return true;
		}

		var elementType = TryGetEnumerableElementType(type);
		return elementType is not null && _writers.ContainsKey(elementType);
	}

	public override async Task WriteResponseBodyAsync(OutputFormatterWriteContext context)
	{
		Guard.ThrowIf.Argument.IsNull(context);

		var value = context.Object;
		Guard.ThrowIf.Variable.IsNull(value);

		// The declared type wins over the runtime type. An action declared as IEnumerable<Branch>
		// that returns a List is therefore still written as a list.
		var objectType = context.ObjectType ?? value.GetType();

		// The value is written fully into memory first, so a serializer error leaves the response
		// untouched.
		var memoryStream = new MemoryStream();
		using (var dataStream = _dataStreamFactory.CreateDataStream(memoryStream))
		{
			var elementType = TryGetEnumerableElementType(objectType);
			if (elementType is not null)
			{
				if (!_writers.TryGetValue(elementType, out var elementWriter))
				{
					throw new NotSupportedException(elementType.FullName);
				}

				foreach (var item in (System.Collections.IEnumerable)value)
				{
					// Elements are written back to back, with no count in front of them.
					elementWriter(dataStream, item!);
				}
			}
			else
			{
				if (!_writers.TryGetValue(objectType, out var writer))
				{
					throw new NotSupportedException(objectType.FullName);
				}

				writer(dataStream, value);
			}
		}

		var body = memoryStream.ToArray();
		// Because the body is fully buffered, its exact length is known before any byte is sent.
		context.HttpContext.Response.ContentLength = body.Length;
		await context.HttpContext.Response.Body.WriteAsync(body).ConfigureAwait(false);
	}

	private static Type? TryGetEnumerableElementType(Type type)
	{
		// As in the input formatter, only a type declared exactly as IEnumerable<T> counts as a list.
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>))
		{
			return type.GetGenericArguments()[0];
		}

		return null;
	}
}
