/*
 * XML-serializable shape of the AddFeedback result element; AddFeedbackResult is the boolean that
 * BugzService.AddFeedback returns to its caller.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Eldeza.Infrastructure.Implementation.FeedbackBugSending.AddFeedback
{
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://microsoft.com/webservices/")]
    [XmlRoot(Namespace = "http://microsoft.com/webservices/", IsNullable = false)]
    public class AddFeedbackResponse
    {
        public bool AddFeedbackResult { get; set; }
    }
}
