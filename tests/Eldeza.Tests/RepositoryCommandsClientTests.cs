/*
 * Runs commands through the command bus of a project opened inside a started application.
 * OpenProject registers the project's configuration and location, one EchoHandler instance and a
 * NotificationCatcher singleton in the project lifetime. The Execute helper starts an application,
 * opens a project, runs one Echo command and returns its result. The tests cover an answered
 * command, a command type with no handler, a declined command, a handler that throws, a declined
 * command sent without waiting, and two handlers for one command type.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.EventBroker;
using Eldeza.Notification;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.RepositoryCommands.Client.Implementation;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using static Eldeza.Tests.ProjectCommands;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.RepositoryCommands.Client.Implementation's command bus in a project lifetime of the started application: the client queues a command,
/// the server runs it on the handler the project registers for its type and the client gets the answer.
/// </summary>
public sealed class RepositoryCommandsClientTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_command_is_answered_by_the_handler_of_its_type()
    {
        // The handler appends "!" to a non-empty text, so "ping" is answered with "ping!".
        var result = await Execute(new EchoCommand("ping"));

        Assert.True(result.TryGetOutput(out var output));
        Assert.Equal("ping!", output);
    }

    [Fact]
    public async Task A_command_no_handler_takes_is_refused()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await OpenProject(application);

        // No handler is registered for UnhandledCommand, so the client's task faults with
        // CommandNotSupportedException.
        await Assert.ThrowsAsync<CommandNotSupportedException>(() => Client(project).ExecuteCommandAsync(new UnhandledCommand()).WaitAsync(TimeSpan.FromSeconds(30)));
    }

    [Fact]
    public async Task A_declined_command_is_not_executed_and_a_handler_failure_is_thrown_to_the_caller()
    {
        // For an empty text the handler returns false, so the result holds no output and nothing
        // is thrown.
        Assert.False((await Execute(new EchoCommand(""))).TryGetOutput(out _));

        // For "throw" the handler's InvalidOperationException reaches the caller wrapped in an
        // AggregateException, with its message kept.
        var failure = await Assert.ThrowsAsync<AggregateException>(() => Execute(new EchoCommand("throw")));
        Assert.Equal("throw", Assert.IsType<InvalidOperationException>(failure.InnerException).Message);
    }

    [Fact]
    public async Task A_declined_command_sent_without_waiting_is_told_to_the_user_as_not_executed()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await OpenProject(application);
        // The catcher is resolved from the project, where it is registered as a singleton.
        var notifications = new Factory<NotificationCatcher>().Create(project);

        // SendCommand returns no result, so the decline can only show up as a notification.
        Client(project).SendCommand(new EchoCommand(""));

        var notification = await notifications.Next();
        // The message quotes the command's Name, "Echo".
        Assert.Equal((NotificationLevel.Error, "The command \"Echo\" was not executed."), (notification.Level, notification.Message));
    }

    [Fact]
    public void Two_handlers_of_one_command_type_are_refused()
    {
        using var application = new StartedApplication(_dataFolder);
        // The publisher comes from the application lifetime; no project is needed to construct the
        // handler.
        var publisher = new Factory<IConcurrentEventPublisher>().Create(application.Lifetime);

        // The constructor itself refuses two handlers for EchoCommand.
        Assert.Throws<ArgumentException>(() => new ConcurrentCommandsHandler(publisher, [new EchoHandler(), new EchoHandler()]));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// The application and project are disposed only after the awaited result returns. A handler
    /// failure propagates out of this method unchanged.
    /// </summary>
    private async Task<ICommandResult<string>> Execute(EchoCommand command)
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await OpenProject(application);
        return await Client(project).ExecuteCommandAsync(command).WaitAsync(TimeSpan.FromSeconds(30));
    }

    private async Task<IAsyncNestedLifetime> OpenProject(StartedApplication application)
    {
        // The data folder must exist before the project lifetime uses it.
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        return await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration),
            new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation),
            new InstanceRegistration<IProjectLifetimeTag>(new EchoHandler()),
            new AsSelfSingletonRegistration<IProjectLifetimeTag>(typeof(NotificationCatcher))));
    }

    /// <summary>
    /// The command's Name is what the not-executed notification quotes.
    /// </summary>
    public sealed class EchoCommand(string text) : IRepositoryCommand<string>
    {
        public string Text { get; } = text;

        public string Name => "Echo";
    }

    public sealed class UnhandledCommand : IRepositoryCommand<string>
    {
        public string Name => "Unhandled";
    }

    /// <summary>
    /// Answers the text with "!", declines an empty one and fails on "throw".
    /// </summary>
    private sealed class EchoHandler : IConcurrentRepositoryCommandHandler<string, EchoCommand>
    {
        public bool TryHandle(EchoCommand input, out string output)
        {
            // The output must be assigned before returning or throwing, so even a declined "" gets
            // "!".
            output = input.Text + "!";
            // The conditional throws for "throw" before the length check is reached; any other
            // text is handled only when it is non-empty.
            return input.Text == "throw" ? throw new InvalidOperationException(input.Text) : input.Text.Length > 0;
        }
    }
}
