/*
 * Pairs a dependency target's block controller with the controller of the edge leading to it.
 */
namespace Eldeza.Pipeline.Implementation.Building
{
    internal sealed record DependencyData(IBlockController BlockController, IDependencyController DependencyController);
}
