/*
 * Registers each project document command with the shared mapper as a ModalCadCommand and removes
 * the registered commands again in FreeUnmanagedResources. When invoked, a callback first resolves
 * the document's project parameters and then asks the command whether it can run. If either step
 * fails, it publishes a warning notification and stops. Only after both succeed does it build a
 * command environment and run the command's InvokeAsync to completion on the calling thread.
 * Failures inside the callback are posted to the exception logger. A repeated command stops
 * construction with CommandAlreadyRegisteredException.
 */
using Eldeza.CadCommands.Implementation.Exceptions;
using Eldeza.CadCommands.Implementation.Resources;
using Eldeza.CadPlatform;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.Notification;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Scaffolding;
using CadEnvironment = Prisarix.CadInterop.CadEnvironment;
namespace Eldeza.CadCommands.Implementation.Project;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ProjectDocumentCommandRegister : Disposable
{
    private readonly IConcurrentCadCommandMapper _commandMapper;
    private readonly IConcurrentExceptionLogger _exceptionLogger;
    private readonly IConcurrentProjectDocumentCommandParametersProvider
        _commandParametersProvider;
    private readonly IConcurrentCadEnvironmentFactory _cadEnvironmentFactory;
    private readonly IConcurrentEventPublisher _eventPublisher;
    /// <summary>
    /// Holds every command accepted so far, even before it reaches the mapper, and drives removal
    /// in FreeUnmanagedResources.
    /// </summary>
    private readonly HashSet<ModalCadCommand> _registeredCommands = new(
        new ModalCadCommandEqualityComparer());

    public ProjectDocumentCommandRegister(
        IConcurrentCadCommandMapper commandMapper, IConcurrentExceptionLogger exceptionLogger,
        IReadOnlyCollection<IConcurrentProjectDocumentCadCommandProvider> projectCommandProviders,
        IConcurrentCadEnvironmentFactory cadEnvironmentFactory,
        IConcurrentProjectDocumentCommandParametersProvider commandParametersProvider,
        IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(commandParametersProvider);
        Guard.ThrowIf.Argument.IsNull(commandMapper);
        Guard.ThrowIf.Argument.IsNull(exceptionLogger);
        Guard.ThrowIf.Argument.IsNull(projectCommandProviders);
        Guard.ThrowIf.Argument.IsNull(cadEnvironmentFactory);
        _commandMapper = commandMapper;
        _exceptionLogger = exceptionLogger;
        _cadEnvironmentFactory = cadEnvironmentFactory;
        _commandParametersProvider = commandParametersProvider;
        _eventPublisher = eventPublisher;
        // Construction has no surrounding catch here; removal during construction happens only in
        // the duplicate branch of MapCommands.
        MapCommands(projectCommandProviders);
    }

    private void MapCommands(
        IReadOnlyCollection<IConcurrentProjectDocumentCadCommandProvider> projectCommandProviders)
    {
        foreach (var projectCommandProvider in projectCommandProviders)
        {
            var commandDescription = projectCommandProvider.CommandDescription;
            var projectCommand = projectCommandProvider.ProjectDocumentCommand;
            var group = commandDescription.Group;
            var name = commandDescription.Name;
            var description = commandDescription.Description;
            var commandType = commandDescription.ModalCadCommandType;
            var modalCommand = new ModalCadCommand(group, name, description, commandType,
                (CadEnvironment environment, CadDocumentCookie document) =>
                {
                    // This check sits outside the try, so a null document throws out of the
                    // callback rather than being logged.
                    Guard.ThrowIf.Argument.IsNull(document);
                    try
                    {
                        // A document with no project parameters ends the call with the localized
                        // ProjectDocumentNotOpenWarning notification, and the command is not run.
                        if (!_commandParametersProvider.TryGetParameters(document,
                            out var commandParameters))
                        {
                            _eventPublisher.PublishNotification(
                                Strings.ProjectDocumentNotOpenWarning,
                                NotificationLevel.Warning);
                            return;
                        }
                        // Only the parameters' ProductDataEntry is passed to CanExecute; a false
                        // result publishes the command's own error message as a warning.
                        var canExecuteParameters = new ProjectDocumentCommandCanExecuteParameters(
                            commandParameters.ProductDataEntry);
                        if (!projectCommand.CanExecute(canExecuteParameters,
                            out var errorMessage))
                        {
                            _eventPublisher.PublishNotification(errorMessage,
                                NotificationLevel.Warning);
                            return;
                        }
                        // The environment is created only after both checks pass, so rejected
                        // calls never build one; the using disposes it after InvokeAsync.
                        using var cadCommandEnvironmentProvider = new CadCommandEnvironmentProvider(
                            _cadEnvironmentFactory.Create(environment));
                        // GetAwaiter().GetResult() blocks until completion and rethrows the task's
                        // original exception, which the catch below then posts.
                        projectCommand.InvokeAsync(
                            cadCommandEnvironmentProvider, commandParameters)
                            .GetAwaiter().GetResult();
                    }
                    catch (Exception error)
                    {
                        _exceptionLogger.Post(error);
                    }
                });
            // Checked for duplicates before it is added to the mapper; on a duplicate the commands
            // already added are removed again.
            if (!_registeredCommands.Add(modalCommand))
            {
                // The duplicate was not added to the set, so this removes only the earlier
                // commands from the mapper before throwing.
                FreeUnmanagedResources();
                throw new CommandAlreadyRegisteredException($"{group}.{name}");
            }
            // The set is updated before the mapper, the reverse of the order in
            // ProjectCommandRegister.
            _commandMapper.AddCommand(modalCommand);
        }
    }

    protected override void FreeUnmanagedResources()
    {
        foreach (var command in _registeredCommands)
        {
            _commandMapper.RemoveCommand(command);
        }
    }
}
