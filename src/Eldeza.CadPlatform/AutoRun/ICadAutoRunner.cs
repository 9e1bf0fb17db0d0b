/*
 * Contract whose Run receives the CAD environment and the CadAutoRunSettings flags.
 */
namespace Eldeza.CadPlatform.AutoRun
{
    public interface ICadAutoRunner
    {
        void Run(CadEnvironment environment, CadAutoRunSettings cadAutoRunSettings);
    }
}
