/*
 * Defines one parameterless member, Activated, which returns a bool.
 */
namespace Eldeza.Core.Container
{
    public interface IActivate
    {
        bool Activated();
    }
}
