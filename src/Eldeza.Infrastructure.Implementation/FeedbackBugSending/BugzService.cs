/*
 * Calls a SOAP web service over HTTP to file either a bug or a feedback message. AddBug and
 * AddFeedback each build a request envelope as a string with escaped values. MakeAddRequest posts
 * it as UTF-8 through a request from NewHttpWebRequest and deserializes the reply into the
 * matching Envelope type, and the caller gets the boolean result from its body. Every call blocks
 * the calling thread until the response has been read; BugzServiceWrapper runs them through
 * Task.Run.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Eldeza.Infrastructure.Implementation.FeedbackBugSending.AddBug;

using BugzFeedback = Eldeza.Infrastructure.Implementation.FeedbackBugSending.AddFeedback;

namespace Eldeza.Infrastructure.Implementation.FeedbackBugSending
{
    [ExcludeFromCodeCoverage]
    [Localizable(false)]
    internal static class BugzService
    {
        private const string Url = "http://bugtracker.example/bugz/BimBugsAndFeedbackService.asmx";

        /// <summary>
        /// Environment variable with the service's address, read at each request; unset or empty,
        /// the requests go to Url. The Host header follows the address.
        /// </summary>
        private const string UrlVariable = "BugzServiceUrl";

        private const string ContentType = "text/xml; charset=utf-8";

        /// <summary>
        /// Rejects null for any of the four texts; an empty string is sent as an empty element.
        /// </summary>
        public static bool AddBug(string summary, string description, string environment, string comment)
        {
            Guard.ThrowIf.Argument.IsNull(summary, nameof(summary));
            Guard.ThrowIf.Argument.IsNull(description, nameof(description));
            Guard.ThrowIf.Argument.IsNull(environment, nameof(environment));
            Guard.ThrowIf.Argument.IsNull(comment, nameof(comment));
            // Every value goes through SecurityElement.Escape, so < and & in user text become
            // entities and cannot break the envelope. For example, "a<b" is sent as "a&lt;b".
            Envelope envelope = MakeAddRequest<Envelope>($@"<?xml version=""1.0"" encoding=""utf-8""?>"+
                         @"<soap:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/"">"+
                     $@"   <soap:Body>"+
                     $@"    <AddBug xmlns=""http://microsoft.com/webservices/"">"+
                     $@"      <summary>{SecurityElement.Escape(summary)}</summary>" +
                     $@"      <description>{SecurityElement.Escape(description)}</description>" +
                     $@"      <environment>{SecurityElement.Escape(environment)}</environment>" +
                     $@"      <comment>{SecurityElement.Escape(comment)}</comment>" +
                     $@"    </AddBug>" +
                     $@"  </soap:Body>" +
                     $@"</soap:Envelope>");
            // If the reply lacks a Body or AddBugResponse element, those properties stay null and
            // this line throws NullReferenceException. A missing AddBugResult element deserializes
            // as false.
            return envelope.Body.AddBugResponse.AddBugResult;
        }


        /// <summary>
        /// Generic over the response envelope type so both operations share one HTTP path. The same
        /// UTF-8 bytes set ContentLength and are written to the stream, so the declared length
        /// matches the body.
        /// </summary>
        private static T MakeAddRequest<T>(string xmlMessage)
        {
            var requestBody = Encoding.UTF8.GetBytes(xmlMessage);
            HttpWebRequest request = NewHttpWebRequest(requestBody);
            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(requestBody, 0, requestBody.Length);
            }

            // The request stream is closed before GetResponse sends the request. A non-success
            // HTTP status makes GetResponse throw WebException, which propagates to the caller.
            using var response = (HttpWebResponse)request.GetResponse();
            var responseStream = response.GetResponseStream();
            // Checks the response stream, so a missing body fails here with a guard error instead
            // of inside the reader.
            Guard.ThrowIf.Variable.IsNull(responseStream, nameof(responseStream));
            // The reply is decoded with Encoding.Default unless a byte order mark lets the
            // StreamReader switch encoding; the XmlReader then reads the decoded text.
            using var streamReader = new StreamReader(responseStream, Encoding.Default);
            var xmlSerializer = new XmlSerializer(typeof(T));
            using XmlReader xmlReader = XmlReader.Create(streamReader);
            object obj = xmlSerializer.Deserialize(xmlReader);
            return (T)obj;
        }


        public static bool AddFeedback(string summary, string description)
        {
            // Feedback sends only a summary and a description; there are no environment or comment
            // elements in this operation.
            Guard.ThrowIf.Argument.IsNull(summary, nameof(summary));
            Guard.ThrowIf.Argument.IsNull(description, nameof(description));
            BugzFeedback.Envelope envelope = MakeAddRequest<BugzFeedback.Envelope>($@"<?xml version=""1.0"" encoding=""utf-8""?>"+
                         "<soap:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">"+
                     $"  <soap:Body>" +
                     $@"    <AddFeedback xmlns=""http://microsoft.com/webservices/"">"+
                     $@"      <summary>{SecurityElement.Escape(summary)}</summary>" +
                     $@"      <description>{SecurityElement.Escape(description)}</description>" +
                     $"    </AddFeedback>" +
                     $"  </soap:Body>" +
                     $"</soap:Envelope>");
            return envelope.Body.AddFeedbackResponse.AddFeedbackResult;
        }


        private static HttpWebRequest NewHttpWebRequest(byte[] requestBody)
        {
            string url = System.Environment.GetEnvironmentVariable(UrlVariable);
            var request = (HttpWebRequest)WebRequest.Create(string.IsNullOrEmpty(url) ? Url : url);
            request.Method = @"POST";
            // The request uses HTTP/1.1 and POST with a declared ContentLength; MakeAddRequest
            // writes the body itself.
            request.ProtocolVersion = new Version(1, 1);
            request.ContentType = ContentType;
            request.ContentLength = requestBody.Length;
            return request;
        }
    }
}
