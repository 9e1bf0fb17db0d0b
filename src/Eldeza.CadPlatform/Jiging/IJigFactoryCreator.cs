/*
 * Contract that builds a JigFactory from an inner Prisarix.CadInterop.Jiging.JigFactory.
 */
#nullable enable

using JetBrains.Annotations;
using Prisarix.CadInterop.Jiging;

namespace Eldeza.CadPlatform.Jiging
{
    [PublicAPI]
    public interface IJigFactoryCreator
    {
        JigFactory Create(Prisarix.CadInterop.Jiging.JigFactory innerJigFactory);
    }
}
