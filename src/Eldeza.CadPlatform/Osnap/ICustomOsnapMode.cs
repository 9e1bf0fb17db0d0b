/*
 * Bundles a custom snap mode's name and tooltip with its ICustomOsnapInfo and IGlyph.
 */
using JetBrains.Annotations;

namespace Eldeza.CadPlatform.Osnap
{
    [PublicAPI]
    public interface ICustomOsnapMode
    {
        string Name { get; }

        string Tooltip { get; }

        ICustomOsnapInfo CustomOsnapInfo { get; }

        IGlyph Glyph { get; }
    }
}
