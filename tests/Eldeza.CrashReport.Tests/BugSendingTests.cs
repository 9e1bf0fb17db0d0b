using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Eldeza.Application;
using Eldeza.BugTrackerService;
using Eldeza.Diagnostics;
using Eldeza.Infrastructure.Implementation;
using Eldeza.Infrastructure.Implementation.Exceptions;
using Eldeza.Infrastructure.Implementation.FeedbackBugSending;
using Eldeza.Infrastructure.Implementation.Notification;
using Eldeza.Infrastructure.Implementation.Resources;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.Infrastructure.Model.Notification;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Prisarix.Common.Logging;
using Xunit;

namespace Eldeza.CrashReport.Tests;

/// <summary>
/// The exception logger joined as the plug-in's ExceptionLoggerFactory joins it (without the WPF
/// dispatcher between the notification service and its subscriber), sending to the bug tracker's
/// stand-in on 127.0.0.1 through the BugzServiceUrl setting.
/// </summary>
public sealed class BugSendingTests : IDisposable
{
    private const string UrlVariable = "BugzServiceUrl";

    private readonly RecordingLogger _logger = new();
    private readonly ConcurrentQueue<NotifyData> _notifications = new();
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-crashreport-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task PostedExceptionIsFiledInTheBugTrackerAndThanked()
    {
        await using WebApplication tracker = BugTrackerProgram.Build(new[] { "--urls", "http://127.0.0.1:0" });
        await tracker.StartAsync();
        Environment.SetEnvironmentVariable(UrlVariable, tracker.Urls.Single() + BugTrackerProgram.ServicePath);

        await PostAsync(new InvalidOperationException("Duct <A&B> has no size"));

        ReceivedReport report = Assert.Single(tracker.Services.GetRequiredService<ConcurrentReceivedReports>().ToList());
        Assert.Equal("AddBug", report.Operation);
        Assert.StartsWith("InvalidOperationException", report.Fields["summary"]);
        Assert.Contains("Duct <A&B> has no size", report.Fields["description"]);
        Assert.Contains(new ApplicationInformation(_dataFolder).ProductName, report.Fields["environment"]);
        Assert.Equal(string.Empty, report.Fields["comment"]);
        NotifyData notification = Assert.Single(_notifications);
        Assert.Equal((Strings.СпасибоЗаПомощь, Strings.ОтправкаСообщенияОбОшибке, Icon.Information),
                     (notification.Message, notification.Title, notification.Icon));
    }

    [Fact]
    public async Task UnreachableBugTrackerIsReportedToTheUserAndLoggedNotThrown()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Environment.SetEnvironmentVariable(UrlVariable, $"http://127.0.0.1:{closedPort}{BugTrackerProgram.ServicePath}");

        await PostAsync(new InvalidOperationException("Lost report"));

        NotifyData notification = Assert.Single(_notifications);
        Assert.Equal((Strings.ОтправкаСообщенияОбОшибке, Icon.Error), (notification.Title, notification.Icon));
        Assert.StartsWith(Strings.ОшибкаОтправкиСообщения(Environment.NewLine, string.Empty), notification.Message);
        Assert.Contains(_logger.Entries, entry => entry.Level == LogEventLevel.Error && entry.Text.Contains(nameof(WebException)));
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable(UrlVariable, null);
    }

    /// <summary>
    /// Posts the exception to the exception logger and waits, by disposing it, until it is sent.
    /// </summary>
    private async Task PostAsync(Exception exception)
    {
        var applicationInformation = new ApplicationInformation(_dataFolder);
        var environmentInfoProvider = new EnvironmentInfoProvider(applicationInformation);
        var exceptionInformationBuilder = new ExceptionInformationBuilder(environmentInfoProvider, applicationInformation);
        var additionalInformationCollector = new AdditionalInformationCollector(new IAdditionalInformationCreator[] { new OutOfMemoryInformationCreator() });
        var notificationSubscriber = new NotificationSubscriber();
        using var notificationService = new ConcurrentNotificationService(notificationSubscriber);
        using var subscription = notificationService.Subscribe(new NotificationRecorder(_notifications));
        var feedbackAndBugSenderService = new ConcurrentFeedbackAndBugSenderService(notificationService, _logger, new BugzServiceWrapper());
        var exceptionLogger = new ConcurrentExceptionLogger(exceptionInformationBuilder, additionalInformationCollector, feedbackAndBugSenderService, _logger);

        exceptionLogger.Post(exception);
        await exceptionLogger.DisposeAsync();
    }

    private sealed class NotificationRecorder(ConcurrentQueue<NotifyData> notifications) : IObserver<NotifyData>
    {
        public void OnNext(NotifyData value) => notifications.Enqueue(value);

        public void OnError(Exception error) => throw error;

        public void OnCompleted()
        {
            // Completion comes when the notification service is disposed after the send; the
            // notifications are all recorded by then.
        }
    }

    private sealed class RecordingLogger : ILogger
    {
        public ConcurrentQueue<(LogEventLevel Level, string Text)> Entries { get; } = new();

        public void Log(LogEventLevel level, string message) => Entries.Enqueue((level, message));

        public void Log<T>(LogEventLevel level, string format, T parameter) => Log(level, format, new object?[] { parameter });

        public void Log<T1, T2>(LogEventLevel level, string format, T1 parameter1, T2 parameter2) => Log(level, format, new object?[] { parameter1, parameter2 });

        public void Log<T1, T2, T3>(LogEventLevel level, string format, T1 parameter1, T2 parameter2, T3 parameter3) =>
            Log(level, format, new object?[] { parameter1, parameter2, parameter3 });

        public void Log(LogEventLevel level, string format, params object?[] parameters) =>
            Entries.Enqueue((level, format + " " + string.Join(" ", parameters)));
    }
}
