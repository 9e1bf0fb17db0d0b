/*
 * Wraps each project command from its providers in a ModalCadCommand, adds it to the shared mapper
 * during construction and removes the added commands again in FreeUnmanagedResources. Each
 * callback builds a command environment from the CAD environment and runs the command's
 * InvokeAsync to completion on the calling thread. It posts any failure to the exception logger
 * instead of letting it escape. A repeated command, as judged by ModalCadCommandEqualityComparer,
 * stops construction with CommandAlreadyRegisteredException.
 */
using Eldeza.CadCommands.Implementation.Exceptions;
using Eldeza.CadPlatform;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Model.Exceptions;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Scaffolding;
using CadEnvironment = Prisarix.CadInterop.CadEnvironment;
namespace Eldeza.CadCommands.Implementation.Project;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ProjectCommandRegister : Disposable
{
    private readonly IConcurrentCadCommandMapper _commandMapper;
    private readonly IConcurrentExceptionLogger _exceptionLogger;
    private readonly IConcurrentCadEnvironmentFactory _cadEnvironmentFactory;
    /// <summary>
    /// Records exactly the commands handed to the mapper, so FreeUnmanagedResources removes those
    /// and no others.
    /// </summary>
    private readonly HashSet<ModalCadCommand> _registeredCommands = new(
        new ModalCadCommandEqualityComparer());

    public ProjectCommandRegister(
        IConcurrentCadCommandMapper commandMapper,
        IConcurrentExceptionLogger exceptionLogger,
        IReadOnlyCollection<IConcurrentProjectCadCommandProvider> projectCommandProviders,
        IConcurrentCadEnvironmentFactory cadEnvironmentFactory)
    {
        Guard.ThrowIf.Argument.IsNull(commandMapper);
        Guard.ThrowIf.Argument.IsNull(exceptionLogger);
        Guard.ThrowIf.Argument.IsNull(projectCommandProviders);
        Guard.ThrowIf.Argument.IsNull(cadEnvironmentFactory);
        _commandMapper = commandMapper;
        _exceptionLogger = exceptionLogger;
        _cadEnvironmentFactory = cadEnvironmentFactory;
        // If mapping throws partway, the commands already recorded are removed from the mapper
        // before the exception propagates.
        try
        {
            MapCommands(projectCommandProviders);
        }
        catch
        {
            FreeUnmanagedResources();
            throw;
        }
    }

    private void MapCommands(
        IReadOnlyCollection<IConcurrentProjectCadCommandProvider> projectCommandProviders)
    {
        foreach (var projectCommandProvider in projectCommandProviders)
        {
            var commandDescription = projectCommandProvider.CommandDescription;
            var projectCommand = projectCommandProvider.ProjectCommand;
            var group = commandDescription.Group;
            var name = commandDescription.Name;
            var description = commandDescription.Description;
            var commandType = commandDescription.ModalCadCommandType;
            var modalCommand = new ModalCadCommand(group, name, description, commandType,
                (CadEnvironment environment, CadDocumentCookie document) =>
                {
                    // This check sits outside the try, so a null document throws out of the
                    // callback instead of being posted to the logger.
                    Guard.ThrowIf.Argument.IsNull(document);
                    try
                    {
                        using var cadCommandEnvironmentProvider = new CadCommandEnvironmentProvider(
                            _cadEnvironmentFactory.Create(environment));
                        // GetAwaiter().GetResult() blocks until the command finishes and rethrows
                        // its original exception rather than an AggregateException; the using
                        // disposes the environment provider either way.
                        projectCommand.InvokeAsync(cadCommandEnvironmentProvider, document)
                            .GetAwaiter().GetResult();
                    }
                    catch (Exception error)
                    {
                        // Errors from creating the environment or running the command end here, so
                        // the callback returns normally.
                        _exceptionLogger.Post(error);
                    }
                });
            // The duplicate check runs before the command is handed to the mapper, so a duplicate
            // group and name never reaches the mapper.
            if (_registeredCommands.Contains(modalCommand))
            {
                throw new CommandAlreadyRegisteredException($"{group}.{name}");
            }
            _commandMapper.AddCommand(modalCommand);
            _registeredCommands.Add(modalCommand);
        }
    }

    protected override void FreeUnmanagedResources()
    {
        // Commands are removed in the set's enumeration order, which need not match the order in
        // which they were added.
        foreach (var command in _registeredCommands)
        {
            _commandMapper.RemoveCommand(command);
        }
    }
}
