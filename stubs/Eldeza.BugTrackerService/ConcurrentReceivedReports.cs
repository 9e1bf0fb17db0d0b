// Stand-in for the bug tracker's web service (BimBugsAndFeedbackService.asmx) that Eldeza.Infrastructure.Implementation's BugzService posts to: the tracker's store.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Eldeza.BugTrackerService
{
    /// <summary>
    /// The posts the service got, in memory, in the order they came; each gets the next number.
    /// </summary>
    public sealed class ConcurrentReceivedReports
    {
        private readonly ConcurrentQueue<ReceivedReport> _reports = new();
        private int _lastNumber;

        /// <summary>
        /// Stores a post and returns it with the number it got.
        /// </summary>
        public ReceivedReport Add(string operation, IReadOnlyDictionary<string, string> fields)
        {
            var report = new ReceivedReport(Interlocked.Increment(ref _lastNumber), operation, fields);
            _reports.Enqueue(report);
            return report;
        }

        /// <summary>
        /// The posts stored so far.
        /// </summary>
        public IReadOnlyList<ReceivedReport> ToList() => _reports.OrderBy(report => report.Number).ToList();
    }
}
