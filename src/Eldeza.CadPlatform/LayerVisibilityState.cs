/*
 * Bundles three flags into one immutable value that is compared by content.
 */
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.CadPlatform
{    
    public readonly record struct LayerVisibilityState(
        bool IsFrozen, 
        bool IsOff, 
        bool IsPlottable);
}
