// Stand-in for the bug tracker's web service (BimBugsAndFeedbackService.asmx) that Eldeza.Infrastructure.Implementation's BugzService posts to: one stored post.
using System.Collections.Generic;

namespace Eldeza.BugTrackerService
{
    /// <summary>
    /// A bug or feedback the service got: its number in the tracker, the operation (AddBug or
    /// AddFeedback) and the operation's fields by name (summary, description, environment, comment).
    /// </summary>
    public sealed record ReceivedReport(int Number, string Operation, IReadOnlyDictionary<string, string> Fields);
}
