using System;
using System.ComponentModel;
using Microsoft.CodeAnalysis;

namespace Eldeza.DeliveryGuards
{
    /// <summary>
    /// Recognizes the Eldeza assembly family by name.  This is a transitional rule that carries
    /// delivery until every package carries set markup.  Prefix match on "Eldeza." only:
    /// "Evosfoo.Bar" and "EldezaHost" are not members.
    /// </summary>
    [Localizable(false)]
    internal static class EldezaAssemblies
    {
        private const string NamePrefix = "Eldeza.";

        /// <summary>
        /// Ordinal prefix test with the trailing dot, so "Eldeza.Api" matches while "EldezaHost"
        /// and "eldeza.Api" do not.
        /// </summary>
        public static bool Contains(IAssemblySymbol assembly)
            => assembly.Name.StartsWith(NamePrefix, StringComparison.Ordinal);
    }
}
