using System;
using System.Collections.Generic;
using Eldeza.CadCommands.Implementation;
using Eldeza.CadCommands.Implementation.Project;
using Eldeza.CadLoader;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.ApplicationLifetimeReactors;
using Eldeza.CadPlatform.Implementation;
using Eldeza.EventBroker;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Commands;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The application reactors' start and end on the host stand-in: the command registration applier
/// hands the commands known at start to the host and takes them back at Uninit.
/// </summary>
public sealed class CommandRegistrationTests
{
    private readonly CadApplication _host = new();
    private readonly ConcurrentCadCommandMapper _mapper = new(new ConcurrentEventBroker(Array.Empty<IConcurrentPublishStrategyProvider>()));

    public CommandRegistrationTests()
    {
        // What ProjectCommandDescriptionRegister does at application start for each loaded project
        // command.
        var provider = new ConcurrentProjectDummyCadCommandProvider(new ProjectCadCommandDescription(
            TestProjectCommand.Group, TestProjectCommand.Name, typeof(TestProjectCommandDescriptionProvider), ModalCadCommandType.Modal));
        _ = new ProjectCommandDescriptionRegister(_mapper, new[] { provider });
    }

    [Fact]
    public void Initialized_reactor_registers_the_commands_with_the_host_and_deinitialized_reactor_removes_them()
    {
        IConcurrentApplicationLifetimeReactor reactor = new ConcurrentCommandRegistrationApplier(_mapper);
        var extendedCadEnvironment = new ExtendedCadEnvironment(_host.CreateEnvironment());

        reactor.OnInitialize(default, extendedCadEnvironment);

        var command = Assert.IsType<ModalCadCommand>(Assert.Single(_host.CadCommandManager.Commands));
        Assert.Equal((TestProjectCommand.Group, TestProjectCommand.Name, "Test command", ModalCadCommandType.Modal),
            (command.Group, command.Name, command.Description, command.Type));

        // Uninit: the deinitializer runs every reactor's end when it is created in the DllMain
        // lifetime.
        var cadEnvironment = _host.CreateEnvironment();
        using (var environmentProvider = new DllMainCadEnvironmentProvider(cadEnvironment))
        {
            _ = new ApplicationReactorDeinitializer(environmentProvider, new ConcurrentExtendedCadEnvironmentFactory(), new[] { reactor });
        }

        Assert.Empty(_host.CadCommandManager.Commands);
    }

    [Fact]
    public void After_registration_the_mapper_refuses_new_commands_and_a_second_registration()
    {
        _mapper.RegisterCommands(_host.CadCommandManager);

        Assert.Throws<InvalidOperationException>(() => _mapper.AddDescription("ELDEZA_TESTS", "ELDEZA_LATE_COMMAND", "Late", ModalCadCommandType.Modal));
        Assert.Throws<InvalidOperationException>(() => _mapper.RegisterCommands(_host.CadCommandManager));
    }

    [Fact]
    public void A_second_description_of_one_command_is_refused()
    {
        Assert.Throws<Eldeza.CadCommands.Implementation.Exceptions.CommandAlreadyRegisteredException>(
            () => _mapper.AddDescription(TestProjectCommand.Group, TestProjectCommand.Name, "Again", ModalCadCommandType.Modal));
    }
}
