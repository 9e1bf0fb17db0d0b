/*
 * Immutable pair of the set a types-provider declaration names and how its assemblies are
 * selected; the registration closure reads both, and the generator reuses them for diagnostics and
 * the marker decision.
 */
using System.ComponentModel;

namespace Eldeza.DeliveryGuards.Generation
{
    [Localizable(false)]
    internal sealed class RegisteredTypesProviderDeclaration
    {
        public RegisteredTypesProviderDeclaration(
            DeliverySetName setName,
            TypesProviderAssemblySelectionKind assemblySelection)
        {
            SetName = setName;
            AssemblySelection = assemblySelection;
        }

        public DeliverySetName SetName { get; }

        public TypesProviderAssemblySelectionKind AssemblySelection { get; }
    }
}
