using System;
using System.ComponentModel;
using Microsoft.CodeAnalysis;

namespace Eldeza.DeliveryGuards
{
    /// <summary>
    /// Eldeza.Api is a published catalog.  Its delivery set is <see cref="EldezaApiDelivery.SetName"/>,
    /// and its single named root is the compilation whose own assembly is
    /// <see cref="RootAssemblyName"/>.
    /// </summary>
    [Localizable(false)]
    internal static class EldezaApiDelivery
    {
        /// <summary>
        /// The set the published catalog delivers into; compared ordinally against marker
        /// arguments.
        /// </summary>
        public static readonly DeliverySetName SetName = new("EldezaApi");

        public const string RootAssemblyName = "Eldeza.Api.Package";

        /// <summary>
        /// Only the compilation whose own assembly name matches exactly, case included, counts as
        /// the root.
        /// </summary>
        public static bool IsRoot(Compilation compilation)
            => string.Equals(compilation.Assembly.Name, RootAssemblyName, StringComparison.Ordinal);
    }
}
