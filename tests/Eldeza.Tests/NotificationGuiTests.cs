/*
 * Tests the notification log and its view models without any WPF type. Most tests build a
 * ConcurrentNotificationLog over a Publisher that only records events, then wrap it in a
 * ConcurrentNotificationLogViewModel. The first test instead takes both objects from a lifetime of
 * the started application, through LogCatcher and Catcher. Each test instance starts its own
 * application over a fresh temporary data folder in the constructor. Dispose shuts that
 * application down before deleting the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.Notification;
using Eldeza.Notification.Gui;
using Eldeza.Notification.Gui.ViewModel;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The notification log (Eldeza.Notification) and its view models (Eldeza.Notification.Gui), as far as they touch no WPF type.
/// </summary>
public sealed class NotificationGuiTests : IDisposable
{
    /// <summary>
    /// The "N" format gives 32 hex digits with no dashes. xUnit creates a new class instance for
    /// every test, so each test gets its own folder.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));
    private readonly StartedApplication _application;

    /// <summary>
    /// The application is started per test, and its Lifetime is what CreateViewModel hands to the
    /// view model.
    /// </summary>
    public NotificationGuiTests() => _application = new StartedApplication(_dataFolder);

    [Fact]
    public void The_started_log_view_model_clears_the_one_time_messages_of_the_applications_log_and_keeps_the_ongoing_one()
    {
        // Catcher is how the test reaches the log and view model that the container injects into
        // LogCatcher.
        var catcher = new Catcher();
        // Catcher is registered as the ILogSink that LogCatcher's constructor needs, and
        // LogCatcher as a default singleton. The next line reads catcher.Log at once, so
        // LogCatcher must already be built when CreateLifetime returns.
        using var _ = _application.CreateLifetime(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IDllMainLifetimeTag>(catcher),
            new SingletonRegistration<IDllMainLifetimeTag>(typeof(LogCatcher), isDefault: true)));
        catcher.Log.ShowOneTimeMessage(new OneTimeNotificationMessage("Saved", NotificationLevel.Information, DateTime.Now));
        // The using keeps the cookie alive until the test ends, so the ongoing message stays in
        // the log while Clear runs.
        using var ongoing = catcher.Log.ShowOngoingMessage(new OngoingNotificationMessage("Syncing", NotificationLevel.Warning, DateTime.Now));

        // Clear runs while the log holds one one-time message and one ongoing message.
        catcher.ViewModel.ClearCommand.Execute(null);

        Assert.Empty(catcher.Log.OneTimeMessages);
        Assert.Equal(new[] { "Syncing" }, catcher.Log.OngoingMessages.Select(m => m.Message));
        // With only the ongoing message left the command is disabled, so only one-time messages
        // enable clearing.
        Assert.False(catcher.ViewModel.ClearCommand.CanExecute(null));
    }

    [Fact]
    public void Ongoing_messages_come_first_then_the_newest_and_each_level_counts_its_messages()
    {
        // The recording Publisher lets the log run without an event broker.
        var log = new ConcurrentNotificationLog(new Publisher());
        var now = DateTime.Now;
        // "old" is two minutes older than "new", and "ongoing" is five minutes older still.
        // Sorting by time alone would put "ongoing" last.
        log.ShowOneTimeMessage(new OneTimeNotificationMessage("old", NotificationLevel.Warning, now.AddMinutes(-2)));
        log.ShowOneTimeMessage(new OneTimeNotificationMessage("new", NotificationLevel.Warning, now));
        log.ShowOngoingMessage(new OngoingNotificationMessage("ongoing", NotificationLevel.Error, now.AddMinutes(-5)));

        // The view model is built after the messages exist. HolderFactory throws if the view model
        // asks it for a pop-up for them.
        var viewModel = CreateViewModel(log);

        // "ongoing" comes first despite being the oldest. The one-time messages then follow newest
        // first: "new" before "old".
        Assert.Equal(new[] { "ongoing", "new", "old" }, viewModel.FilteredMessages.Select(m => m.Message));
        // The counts follow the filters' own order. Only the warnings number two and only the
        // error one, so the second filter must be Warning, the third Error, and the first matches
        // none of these messages.
        Assert.Equal(new[] { 0, 2, 1 }, viewModel.LevelFilters.Select(f => f.MessagesCount));
    }

    [Fact]
    public void A_level_turned_off_hides_its_messages()
    {
        var log = new ConcurrentNotificationLog(new Publisher());
        log.ShowOneTimeMessage(new OneTimeNotificationMessage("warning", NotificationLevel.Warning, DateTime.Now));
        log.ShowOneTimeMessage(new OneTimeNotificationMessage("error", NotificationLevel.Error, DateTime.Now));
        var viewModel = CreateViewModel(log);

        // Single throws unless exactly one filter has the Warning level. FilteredMessages is read
        // right after, so turning a filter off must refilter at once.
        viewModel.LevelFilters.Single(f => f.Level == NotificationLevel.Warning).IsEnabled = false;

        Assert.Equal(new[] { "error" }, viewModel.FilteredMessages.Select(m => m.Message));
    }

    [Fact]
    public void Dismissing_a_one_time_message_takes_it_out_of_the_log()
    {
        // The publisher is kept so the test can count the change events the log publishes.
        var publisher = new Publisher();
        var log = new ConcurrentNotificationLog(publisher);
        log.ShowOneTimeMessage(new OneTimeNotificationMessage("warning", NotificationLevel.Warning, DateTime.Now));
        // Single also asserts that the one warning is the only message shown.
        var message = CreateViewModel(log).FilteredMessages.Single();

        message.DismissAction.OnButtonClick.Execute(null);

        Assert.Empty(log.OneTimeMessages);
        // The show and the dismissal together published exactly two
        // NotificationLogChangedEventArgs.
        Assert.Equal(2, publisher.Published.OfType<NotificationLogChangedEventArgs>().Count());
    }

    [Fact]
    public void Disposing_an_ongoing_messages_cookie_hides_it()
    {
        var log = new ConcurrentNotificationLog(new Publisher());
        // An ongoing message stays until its returned cookie is disposed.
        var cookie = log.ShowOngoingMessage(new OngoingNotificationMessage("ongoing", NotificationLevel.Error, DateTime.Now));

        cookie.Dispose();

        Assert.Empty(log.OngoingMessages);
    }

    [Fact]
    public void The_pop_up_shows_the_last_message_and_pages_back()
    {
        var log = new ConcurrentNotificationLog(new Publisher());
        // These message view models are built directly over the log, without any log view model.
        var messages = new[] { "first", "second" }
            .Select(text => new NotificationMessageViewModel(new OneTimeNotificationMessage(text, NotificationLevel.Information, DateTime.Now), log))
            .ToList();
        // The counter reads position over total, starting on the last message: "2/2".
        var form = new NotificationFormViewModel(messages, new Publisher());
        Assert.Equal("2/2", form.CounterText);

        // Moving back one step lands on "first", the first of the two.
        form.PreviousNotificationMessageCommand.Execute(null);

        Assert.Equal(("first", "1/2"), (form.MessageText, form.CounterText));
        // At position 1 there is nothing earlier, so the command is disabled.
        Assert.False(form.PreviousNotificationMessageCommand.CanExecute(null));
    }

    public void Dispose()
    {
        // The application is shut down before its data folder is deleted.
        _application.Dispose();
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Every view model here is built over the started application's Lifetime. HolderFactory fails
    /// if the view model asks it for a pop-up holder.
    /// </summary>
    private IConcurrentNotificationLogViewModel CreateViewModel(IConcurrentNotificationLog log) =>
        new ConcurrentNotificationLogViewModel(log, _application.Lifetime, new HolderFactory());

    /// <summary>
    /// Publisher records every published argument, in order, and ignores the target type.
    /// </summary>
    private sealed class Publisher : IConcurrentEventPublisher
    {
        public List<EventArgs> Published { get; } = new();

        public void Publish(Type targetType, EventArgs args) => Published.Add(args);

        public void Publish(Type targetType, IReadOnlyList<EventArgs> argsList) => Published.AddRange(argsList);
    }

    /// <summary>
    /// Any request for a pop-up holder throws, which fails the test that caused it.
    /// </summary>
    private sealed class HolderFactory : IFactory<IReadOnlyList<NotificationMessageViewModel>, INotificationActiveMessageHolder>
    {
        public INotificationActiveMessageHolder Create(ILifetime lifetime, IReadOnlyList<NotificationMessageViewModel> argument) =>
            throw new InvalidOperationException("No pop-up is shown for the messages the log holds at the start.");
    }

    /// <summary>
    /// The null! values hold only until the container calls Take.
    /// </summary>
    private sealed class Catcher : ILogSink
    {
        public IConcurrentNotificationLog Log { get; private set; } = null!;

        public IConcurrentNotificationLogViewModel ViewModel { get; private set; } = null!;

        /// <summary>
        /// The tuple assignment stores both references in one statement.
        /// </summary>
        public void Take(IConcurrentNotificationLog log, IConcurrentNotificationLogViewModel viewModel) => (Log, ViewModel) = (log, viewModel);
    }
}

/// <summary>
/// ILogSink lets a test-owned object receive what the container resolves.
/// </summary>
internal interface ILogSink
{
    void Take(IConcurrentNotificationLog log, IConcurrentNotificationLogViewModel viewModel);
}

internal sealed class LogCatcher
{
    /// <summary>
    /// LogCatcher does all its work in the constructor: it hands the injected log and view model to
    /// the sink.
    /// </summary>
    public LogCatcher(ILogSink sink, IConcurrentNotificationLog log, IConcurrentNotificationLogViewModel viewModel) => sink.Take(log, viewModel);
}
