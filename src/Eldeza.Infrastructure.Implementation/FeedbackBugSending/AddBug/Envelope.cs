/*
 * Root type that XmlSerializer maps the AddBug SOAP response onto. Its Body property is matched to
 * the Body element in the SOAP envelope namespace.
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
    [XmlRoot(Namespace = "http://schemas.xmlsoap.org/soap/envelope/", IsNullable = false)]
    [ExcludeFromCodeCoverage]
    public class Envelope
    {
        public EnvelopeBody Body { get; set; }
    }
}
