/*
 * Builds an InputManager from a Prisarix.CadInterop.Services.InputManager passed in.
 */
using Prisarix.CadInterop.Services;

namespace Eldeza.CadPlatform.Services
{
    public interface IInputManagerFactory
    {
        InputManager Create(Prisarix.CadInterop.Services.InputManager inputManager);
    }
}
