/*
 * Exercises the server's input and output formatters over an octet-stream body without running a
 * server, building each context by hand on a DefaultHttpContext. One test serializes a Branch,
 * appends a single zero byte and expects ReadAsync to report an error recorded as "Unexpected data
 * format" under the model name "branch". The other expects both formatters to refuse the string
 * type. The transactions serializer gets an empty list of atomic operation serializers, which the
 * Branch and string cases here do not touch.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Collaboration.Serialization;
using Eldeza.Collaboration.Serialization.OperationSerializers;
using Eldeza.Collaboration.Server.Formatters;
using Eldeza.Collaboration.VCS;
using Eldeza.DataStream.Implementation;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Formatters;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Xunit;

namespace Eldeza.Collaboration.Server.Tests
{
    /// <summary>
    /// The server's binary body formatters (Eldeza.Collaboration.Server): a body with bytes after its value is refused, and so is a type
    /// they have no reader or writer for.
    /// </summary>
    public sealed class DataStreamFormattersTests
    {
        /// <summary>
        /// Static factory and serializers shared by the formatter and by the test's own writer, so
        /// the bytes written here are in the format the formatter reads.
        /// </summary>
        private static readonly ConcurrentBinaryDataStreamFactory Factory = new();
        private static readonly TransactionsSerializer Transactions =
            new(new OperationsSerializer(Array.Empty<IAtomicOperationSerializer>()));

        private readonly DataStreamInputFormatter _input = new(Factory, new BranchesSerializer(), new CommitsSerializer(), Transactions);

        [Fact]
        public async Task A_body_with_bytes_after_its_value_is_refused()
        {
            var memory = new MemoryStream();
            // The using block ends the write before memory.ToArray() copies the bytes out.
            using (var stream = Factory.CreateDataStream(memory))
            {
                new BranchesSerializer().Serialize(stream, new Branch(new BranchId(), "main"));
            }

            // The collection expression copies the serialized Branch and adds one zero byte, so a
            // body of n bytes becomes n + 1. CanRead still accepts it, which means the refusal has
            // to come from ReadAsync.
            var context = Context(typeof(Branch), new MemoryStream([.. memory.ToArray(), 0]));
            Assert.True(_input.CanRead(context));

            var result = await _input.ReadAsync(context);

            Assert.True(result.HasError);
            // The single model-state error sits under "branch", the model name passed in Context.
            Assert.Equal("Unexpected data format", Assert.Single(context.ModelState["branch"]!.Errors).ErrorMessage);
        }

        [Fact]
        public void A_type_without_a_reader_or_writer_is_refused()
        {
            var output = new DataStreamOutputFormatter(Factory, new BranchesSerializer(), new CommitsSerializer(), Transactions);
            var context = Context(typeof(string), new MemoryStream());

            Assert.False(_input.CanRead(context));
            // The content type is set to octet-stream, so a false result comes from the string
            // object type.
            Assert.False(output.CanWriteResult(new OutputFormatterWriteContext(context.HttpContext, (s, e) => new StreamWriter(s, e),
                typeof(string), "text") { ContentType = "application/octet-stream" }));
        }

        private static InputFormatterContext Context(Type modelType, Stream body)
        {
            var http = new DefaultHttpContext();
            http.Request.ContentType = "application/octet-stream";
            http.Request.Body = body;
            // "branch" is the model name that read errors are keyed under; the metadata comes from
            // an empty provider for the model type alone.
            return new InputFormatterContext(http, "branch", new ModelStateDictionary(),
                new EmptyModelMetadataProvider().GetMetadataForType(modelType), (s, e) => new StreamReader(s, e));
        }
    }
}
