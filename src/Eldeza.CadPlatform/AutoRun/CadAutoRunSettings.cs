/*
 * Mutable settings passed to ICadAutoRunner.Run. They hold two flags,
 * RunGraphicSymbolCacheGenerator and AutoCloseCad, and both stay false unless set.
 */
using JetBrains.Annotations;

namespace Eldeza.CadPlatform.AutoRun
{
    [PublicAPI]
    public sealed class CadAutoRunSettings
    {
        [JetBrains.Annotations.PublicAPI]
        public bool RunGraphicSymbolCacheGenerator { get; set; }

        [JetBrains.Annotations.PublicAPI]
        public bool AutoCloseCad { get; set; }
    }
}
