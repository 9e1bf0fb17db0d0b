/*
 * Body of the AddFeedback SOAP response; its property binds the AddFeedbackResponse child element
 * in the service's namespace, not the envelope's.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Eldeza.Infrastructure.Implementation.FeedbackBugSending.AddFeedback
{
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class EnvelopeBody
    {
        [XmlElement(Namespace = "http://microsoft.com/webservices/")]
        public AddFeedbackResponse AddFeedbackResponse { get; set; }
    }
}
