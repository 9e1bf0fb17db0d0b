using System.ComponentModel;

namespace Eldeza.DeliveryGuards.Generation
{
    /// <summary>
    /// Identifies how an assembly is selected for types provider enumeration.
    /// </summary>
    [Localizable(false)]
    internal enum TypesProviderAssemblySelectionKind
    {
        /// <summary>
        /// The assembly is chosen because it is marked.
        /// </summary>
        Marked,

        /// <summary>
        /// The assembly is chosen as part of a closure.
        /// </summary>
        Closure,
    }
}
