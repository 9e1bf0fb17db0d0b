/*
 * Tells where a LineType comes from, as set in its attribute.
 */
using JetBrains.Annotations;

namespace Eldeza.CadPlatform.Drawing
{
    [PublicAPI]
    public enum LineTypeSource
    {
        Cad,
        File
    }
}
