/*
 * Checks that starting the application gives the host's command manager the loaded modules'
 * commands and that Uninit takes them away. It also checks that the command mapper refuses
 * descriptions after the start, a second registration and a duplicate description.
 */
using System;
using System.IO;
using System.Linq;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Implementation;
using Eldeza.CadLoader;
using Eldeza.CadPlatform.Implementation;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Prisarix.CadInterop.Commands;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using DemoStrings = Eldeza.CadProjectDemo.Commands.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// The application reactors' start and end on the host stand-in: the command registration applier hands the loaded
/// modules' commands to the host at start and takes them back at Uninit; the mapper's rules.
/// </summary>
public sealed class CommandRegistrationTests : IDisposable
{
    private const string Group = "ELDEZA_COMMON";
    /// <summary>
    /// The group and name by which the undo command is looked up on the host.
    /// </summary>
    private const string Undo = "Eldeza_UNDO";
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void The_started_application_hands_the_host_its_commands_and_Uninit_takes_them_back()
    {
        using var application = new StartedApplication(_dataFolder);
        var host = application.Host;

        // Exactly one command may have this group and name, and it must be a ModalCadCommand.
        var command = Assert.IsType<ModalCadCommand>(Assert.Single(host.CadCommandManager.Commands, c => (c.Group, c.Name) == (Group, Undo)));
        Assert.Equal((DemoStrings.Undo, ModalCadCommandType.Modal), (command.Description, command.Type));

        // Uninit: DllMain resolves the reactors' deinitializer in a DllMain lifetime of the application lifetime.
        using (var environmentProvider = new DllMainCadEnvironmentProvider(host.CreateEnvironment()))
        {
            // The lifetime is disposed at the end of the block; after that, the host's command
            // list must be empty.
            using var _ = application.CreateLifetime(ConstantList.Create<IRegistration>(
                new InstanceRegistration<IDllMainLifetimeTag>(environmentProvider),
                new SingletonRegistration<IDllMainLifetimeTag>(typeof(ApplicationReactorDeinitializer), isDefault: true)));
        }

        Assert.Empty(host.CadCommandManager.Commands);
    }

    [Fact]
    public void After_the_start_the_mapper_refuses_new_commands_and_a_second_registration()
    {
        using var application = new StartedApplication(_dataFolder);
        // This mapper comes from the started application's lifetime, so it has already registered
        // its commands.
        var mapper = new Factory<IConcurrentCadCommandMapper>().Create(application.Lifetime);

        // Adding a description and registering again both throw InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => mapper.AddDescription(Group, "ELDEZA_LATE_COMMAND", "Late", ModalCadCommandType.Modal));
        Assert.Throws<InvalidOperationException>(() => mapper.RegisterCommands(application.Host.CadCommandManager));
    }

    [Fact]
    public void A_second_description_of_one_command_is_refused()
    {
        // A mapper built directly, with no publish strategy providers, accepts its first
        // description.
        var mapper = new ConcurrentCadCommandMapper(new ConcurrentEventBroker(Array.Empty<IConcurrentPublishStrategyProvider>()));
        mapper.AddDescription(Group, Undo, DemoStrings.Undo, ModalCadCommandType.Modal);

        // A second description with the same group and name is refused, even though its text
        // differs.
        Assert.Throws<Eldeza.CadCommands.Implementation.Exceptions.CommandAlreadyRegisteredException>(
            () => mapper.AddDescription(Group, Undo, "Again", ModalCadCommandType.Modal));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
