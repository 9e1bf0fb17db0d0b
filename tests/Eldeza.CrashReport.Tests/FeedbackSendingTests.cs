/*
 * Starts the bug tracker's web program on a free loopback port, points the BugzServiceUrl
 * environment variable at it, and sends one piece of feedback through a FeedbackSender built from
 * the same parts the application joins together. The tracker keeps each request it receives in
 * ConcurrentReceivedReports, which the test reads back to check the operation, the summary and the
 * description. A NotificationRecorder subscribed to the notification service collects the
 * thank-you notification. The environment variable is process-wide, so Dispose clears it after
 * each test and the assembly attribute stops the tests from running in parallel.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Application;
using Eldeza.BugTrackerService;
using Eldeza.Infrastructure.Implementation;
using Eldeza.Infrastructure.Implementation.Feedback;
using Eldeza.Infrastructure.Implementation.FeedbackBugSending;
using Eldeza.Infrastructure.Implementation.Notification;
using Eldeza.Infrastructure.Implementation.Resources;
using Eldeza.Infrastructure.Model.Feedback;
using Eldeza.Infrastructure.Model.Notification;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Prisarix.Common.Logging;
using Xunit;

// The feedback tests each point the process-wide BugzServiceUrl at their own tracker, so they run
// one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Eldeza.CrashReport.Tests;

/// <summary>
/// The feedback sender joined as the container joins it, sending to the bug tracker's stand-in on
/// 127.0.0.1 through the BugzServiceUrl setting.
/// </summary>
public sealed class FeedbackSendingTests : IDisposable
{
    private const string UrlVariable = "BugzServiceUrl";

    [Fact]
    public async Task FeedbackIsFiledInTheBugTrackerWithTheEmailAndEnvironmentAndThanked()
    {
        // Port 0 lets the operating system choose a free port; the address actually bound is read
        // from tracker.Urls once StartAsync has finished.
        await using WebApplication tracker = BugTrackerProgram.Build(new[] { "--urls", "http://127.0.0.1:0" });
        await tracker.StartAsync();
        // The sender reaches the tracker through this variable, so it is set before the send; its
        // value is the bound address followed by the service path.
        Environment.SetEnvironmentVariable(UrlVariable, tracker.Urls.Single() + BugTrackerProgram.ServicePath);
        var applicationInformation = new ApplicationInformation(Path.Combine(Path.GetTempPath(), "eldeza-feedback"));
        var notifications = new ConcurrentQueue<NotifyData>();

        // The subscription and then the service are disposed when this block ends, which is before
        // the report and the notification are checked.
        using (var notificationService = new ConcurrentNotificationService(new NotificationSubscriber()))
        using (notificationService.Subscribe(new NotificationRecorder(notifications)))
        {
            var sender = new FeedbackSender(
                new ConcurrentFeedbackAndBugSenderService(notificationService, new NoLogger(), new BugzServiceWrapper()),
                new FeedbackInformationBuilder(new EnvironmentInfoProvider(applicationInformation)));

            await sender.SendFeedbackAsync(new FeedbackParameters("user@example.com", "Duct <sizes> & fittings"));
        }

        // Exactly one request must have reached the tracker; its fields are looked up by name,
        // such as summary and description.
        ReceivedReport report = Assert.Single(tracker.Services.GetRequiredService<ConcurrentReceivedReports>().ToList());
        Assert.Equal("AddFeedback", report.Operation);
        Assert.Equal(Strings.ОтзывОПрограммеОт("user@example.com"), report.Fields["summary"]);
        // The user's text must reach the description unchanged, characters such as < and &
        // included, after a newline that follows the environment details.
        Assert.EndsWith(Environment.NewLine + "Duct <sizes> & fittings", report.Fields["description"]);
        Assert.Contains(applicationInformation.ProductName, report.Fields["description"]);
        NotifyData notification = Assert.Single(notifications);
        Assert.Equal((Strings.СпасибоЗаПомощь, Strings.ОтправкаОтзыва, Icon.Information),
                     (notification.Message, notification.Title, notification.Icon));
    }

    /// <summary>
    /// xUnit creates and disposes a new instance for each test, so no test starts with another
    /// test's tracker address still set.
    /// </summary>
    public void Dispose() => Environment.SetEnvironmentVariable(UrlVariable, null);

    private sealed class NotificationRecorder(ConcurrentQueue<NotifyData> notifications) : IObserver<NotifyData>
    {
        public void OnNext(NotifyData value) => notifications.Enqueue(value);

        /// <summary>
        /// Rethrowing makes a failed notification fail the test instead of being dropped.
        /// </summary>
        public void OnError(Exception error) => throw error;

        public void OnCompleted()
        {
            // Completion comes when the notification service is disposed after the send.
        }
    }

    /// <summary>
    /// Every overload passes its arguments on to the params form, which throws them away.
    /// </summary>
    private sealed class NoLogger : ILogger
    {
        public void Log(LogEventLevel level, string message) => Log(level, message, Array.Empty<object>());

        public void Log<T>(LogEventLevel level, string format, T parameter) => Log(level, format, new object?[] { parameter });

        public void Log<T1, T2>(LogEventLevel level, string format, T1 parameter1, T2 parameter2) => Log(level, format, new object?[] { parameter1, parameter2 });

        public void Log<T1, T2, T3>(LogEventLevel level, string format, T1 parameter1, T2 parameter2, T3 parameter3) =>
            Log(level, format, new object?[] { parameter1, parameter2, parameter3 });

        public void Log(LogEventLevel level, string format, params object?[] parameters)
        {
            // The send's log is not what this test looks at.
        }
    }
}
