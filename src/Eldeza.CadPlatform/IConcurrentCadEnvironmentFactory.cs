/*
 * Three factory contracts, each turning the same Prisarix.CadInterop.CadEnvironment into a
 * different environment type: the platform CadEnvironment, an ExtendedCadEnvironment or a
 * SessionCommandCadEnvironment.
 */
using Prisarix.CadInterop;

namespace Eldeza.CadPlatform
{
    public interface IConcurrentCadEnvironmentFactory
    {
        CadEnvironment Create(Prisarix.CadInterop.CadEnvironment cadEnvironment);
    }

    public interface IConcurrentExtendedCadEnvironmentFactory
    {
        ExtendedCadEnvironment Create(Prisarix.CadInterop.CadEnvironment cadEnvironment);
    }

    public interface IConcurrentSessionCommandCadEnvironmentFactory
    {
        SessionCommandCadEnvironment Create(Prisarix.CadInterop.CadEnvironment cadEnvironment);
    }
}
