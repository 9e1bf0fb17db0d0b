/*
 * Body element of the AddBug SOAP response. Its one property reads the AddBugResponse child, which
 * is declared in the service's namespace rather than the envelope's.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Eldeza.Infrastructure.Implementation.FeedbackBugSending.AddBug
{
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    [ExcludeFromCodeCoverage]
    public class EnvelopeBody
    {
        [XmlElement(Namespace = "http://microsoft.com/webservices/")]
        public AddBugResponse AddBugResponse { get; set; }
    }
}
