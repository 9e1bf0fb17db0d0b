/*
 * Ties the command mapper to the application lifetime: OnInitialize registers the collected
 * commands with the command manager from the extended environment, and OnDeinitialize deregisters
 * them with the same manager.
 */
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.ApplicationLifetimeReactors;

namespace Eldeza.CadCommands.Implementation
{
    [ApplicationLifetimeReactor]
    internal sealed class ConcurrentCommandRegistrationApplier : IConcurrentApplicationLifetimeReactor
    {
        private readonly IConcurrentCadCommandMapper _cadCommandMapper;

        public ConcurrentCommandRegistrationApplier(IConcurrentCadCommandMapper cadCommandMapper)
        {
            Guard.ThrowIf.Argument.IsNull(cadCommandMapper);

            _cadCommandMapper = cadCommandMapper;
        }

        public void OnInitialize(CadEnvironment environment, ExtendedCadEnvironment extendedCadEnvironment)
        {
            // With ConcurrentCadCommandMapper, commands under new keys must be added before this
            // runs, since registration refuses them afterwards.
            _cadCommandMapper.RegisterCommands(extendedCadEnvironment.CadCommandManager);
        }

        public void OnDeinitialize(ExtendedCadEnvironment extendedCadEnvironment)
        {
            _cadCommandMapper.DeregisterCommands(extendedCadEnvironment.CadCommandManager);
        }
    }
}
