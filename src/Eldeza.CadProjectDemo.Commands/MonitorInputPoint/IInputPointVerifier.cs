/*
 * Answers whether the current input point can be fixed.
 */
namespace Eldeza.CadProjectDemo.Commands.MonitorInputPoint;

public interface IInputPointVerifier
{
    bool CanFixInputPoint();
}
