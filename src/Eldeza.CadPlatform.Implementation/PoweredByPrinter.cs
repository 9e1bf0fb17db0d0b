/*
 * Queues one print to the CAD input manager during construction, so each instance the container
 * creates in its scope prints the text once.
 */
namespace Eldeza.CadPlatform.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class PoweredByPrinter
{
    public PoweredByPrinter(IConcurrentCadContextExecutor contextExecutor)
    {
        Guard.ThrowIf.Argument.IsNull(contextExecutor, nameof(contextExecutor));

        contextExecutor.Send(env =>
        {
            env.InputManager.Print("Powered by Eldeza");
        });
    }
}
