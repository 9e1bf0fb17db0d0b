/*
 * XML-serializable shape of the AddBug result element inside a SOAP response body. AddBugResult is
 * the boolean the service returns, and BugzService.AddBug passes it back to its caller.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Eldeza.Infrastructure.Implementation.FeedbackBugSending.AddBug
{
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://microsoft.com/webservices/")]
    [XmlRoot(Namespace = "http://microsoft.com/webservices/", IsNullable = false)]
    [ExcludeFromCodeCoverage]
    public class AddBugResponse
    {
        public bool AddBugResult { get; set; }
    }
}
