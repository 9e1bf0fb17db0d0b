/*
 * Starts an in-process bug tracker web application on a loopback port, points the BugzServiceUrl
 * environment variable at it, and checks which reports reach it. The first test runs a project
 * command that throws through the host's command manager, and disposes the application before
 * reading the received reports. The second builds the exception logger by hand with an
 * additional-information creator that throws on its first call, posts two exceptions and checks
 * that the second is still filed. Dispose clears the variable again.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.BugTrackerService;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Infrastructure.Implementation;
using Eldeza.Infrastructure.Implementation.Exceptions;
using Eldeza.Infrastructure.Implementation.FeedbackBugSending;
using Eldeza.Infrastructure.Implementation.Notification;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.Logging;
using Eldeza.Logging.Configuration;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Infrastructure.Implementation's exception logger as the start builds and registers it: an exception a project command raises on the host's
/// command table (Eldeza.CadCommands.Implementation's command register posts it) is filed in the bug tracker's stand-in, which the BugzServiceUrl
/// setting points at on 127.0.0.1.
/// </summary>
public sealed class BugSendingTests : IDisposable
{
    private const string UrlVariable = "BugzServiceUrl";

    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task An_exception_raised_in_a_command_is_filed_in_the_bug_tracker()
    {
        // Port 0 lets the operating system choose a free port; the bound address is read from Urls
        // once the tracker has started.
        await using WebApplication tracker = BugTrackerProgram.Build(new[] { "--urls", "http://127.0.0.1:0" });
        await tracker.StartAsync();
        // The variable is set after StartAsync, when the actual port is known, and before the
        // application that sends reports is created.
        Environment.SetEnvironmentVariable(UrlVariable, tracker.Urls.Single() + BugTrackerProgram.ServicePath);
        // The failing command's type is registered with the application, so the host's command
        // manager can find it by group and name.
        var application = new StartedApplication(_dataFolder, new[] { typeof(FailingProjectCommand) });
        try
        {
            await using var project = await application.OpenProject(_dataFolder);
            // The command runs against a document opened as "Drawing1.dwg" in the host.
            application.Host.CadCommandManager.Invoke(FailingProjectCommand.Group, FailingProjectCommand.Name, application.Host.CreateEnvironment(),
                application.Host.DocManager.Open("Drawing1.dwg"));
        }
        finally
        {
            // The exception logger goes last, once what it holds is sent.
            application.Dispose();
        }

        // The message holds '<' and '&', so matching it with an ordinal Contains checks that the
        // description keeps these characters as written; Single fails if no report or several
        // reports match.
        var report = Assert.Single(tracker.Services.GetRequiredService<ConcurrentReceivedReports>().ToList(),
            r => r.Fields["description"].Contains(FailingProjectCommand.Message, StringComparison.Ordinal));
        // A filed bug arrives as the AddBug operation, and its summary starts with the exception's
        // type name.
        Assert.Equal("AddBug", report.Operation);
        Assert.StartsWith(nameof(InvalidOperationException), report.Fields["summary"]);
    }

    [Fact]
    public async Task An_exception_posted_after_one_whose_report_failed_is_still_filed()
    {
        await using WebApplication tracker = BugTrackerProgram.Build(new[] { "--urls", "http://127.0.0.1:0" });
        await tracker.StartAsync();
        Environment.SetEnvironmentVariable(UrlVariable, tracker.Urls.Single() + BugTrackerProgram.ServicePath);
        // The logger's configuration and log files live under the test's data folder, so Dispose
        // removes them.
        var logger = RootLogger.GetInstance(new ConfigurationSettings(Path.Combine(_dataFolder, "loggerConfiguration.txt"), Path.Combine(_dataFolder, "logs", "log.txt")));
        var applicationInformation = new Eldeza.Application.ApplicationInformation(_dataFolder);
        // The logger gets a creator that fails on its first call, so the report of the first
        // exception fails while the second one's does not.
        var exceptionLogger = new ConcurrentExceptionLogger(
            new ExceptionInformationBuilder(new EnvironmentInfoProvider(applicationInformation), applicationInformation),
            new AdditionalInformationCollector(new IAdditionalInformationCreator[] { new FirstCollectionFailing() }),
            new ConcurrentFeedbackAndBugSenderService(new ConcurrentNotificationService(new NotificationSubscriber()), logger, new BugzServiceWrapper()),
            logger);

        exceptionLogger.Post(new InvalidOperationException("First"));
        exceptionLogger.Post(new InvalidOperationException("Second"));
        // DisposeAsync is awaited before reading the reports, so the posted exceptions have been
        // handled by then.
        await exceptionLogger.DisposeAsync();

        // Only the report for "Second" is checked; the first exception's report failed while its
        // additional information was being collected.
        Assert.Single(tracker.Services.GetRequiredService<ConcurrentReceivedReports>().ToList(),
            r => r.Fields["description"].Contains("Second", StringComparison.Ordinal));
    }

    public void Dispose()
    {
        // The variable is process-wide, so it is cleared so that it does not outlive this
        // test-class instance.
        Environment.SetEnvironmentVariable(UrlVariable, null);
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}

/// <summary>
/// Collects the additional information of a report, failing (as a lost connection does) for the first exception only.
/// </summary>
internal sealed class FirstCollectionFailing : IAdditionalInformationCreator
{
    /// <summary>
    /// Counts calls to the creator; the first call is the one that fails.
    /// </summary>
    private int _calls;

    /// <summary>
    /// The throw expression runs inside the method, so the first call throws the IOException
    /// directly rather than returning a faulted task; later calls return a completed task holding
    /// empty information.
    /// </summary>
    public Task<AdditionalInformation> CreateAdditionalInformationAsync(Exception exception) =>
        ++_calls == 1
            ? throw new IOException("The connection was lost")
            : Task.FromResult(new AdditionalInformation(false, Array.Empty<InformationField>()));
}

/// <summary>
/// A project command of the test's own whose body fails.
/// </summary>
[ProjectCadCommand(Group, Name, typeof(FailingProjectCommandDescriptionProvider), ModalCadCommandType.Modal)]
internal sealed class FailingProjectCommand : IProjectCommand
{
    /// <summary>
    /// The group and name are used both by the attribute that registers the command and by the test
    /// that invokes it; the message is what the test looks for in the report.
    /// </summary>
    public const string Group = "ELDEZA_TESTS";
    public const string Name = "ELDEZA_TEST_FAILING_COMMAND";
    public const string Message = "Duct <A&B> has no size";

    /// <summary>
    /// The body throws as soon as it is invoked, before any task is returned.
    /// </summary>
    public CadTask InvokeAsync(CadCommandEnvironmentProvider commandEnvironment, CadDocumentCookie currentDocument) =>
        throw new InvalidOperationException(Message);
}

/// <summary>
/// The description the host shows for the failing command.
/// </summary>
public sealed class FailingProjectCommandDescriptionProvider : ICommandDescriptionProvider
{
    /// <summary>
    /// The text the host shows as the command's description.
    /// </summary>
    public string Description => "Failing command";
}
