/*
 * Chooses, for one types-provider declaration, which assemblies of a compilation the provider
 * should list, and picks one representative type from each. Build walks the referenced assemblies
 * and then the compiling assembly, filters them by set markup or by the "Eldeza." name prefix
 * depending on the declaration, and scans each selected assembly's top-level types for
 * participants. One ReflectionCollectedContracts instance, with its per-contract cache, serves
 * every assembly within a single Build call. Results come back as two ordinal-sorted name sets:
 * representative type names, and names of assemblies that have participants but no type the
 * compiling assembly can name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.DeliveryGuards.Markers;
using Microsoft.CodeAnalysis;

namespace Eldeza.DeliveryGuards.Generation
{
    /// <summary>
    /// Computes the assemblies a usage compilation's types provider enumerates: either the
    /// assemblies carrying the declaration's <c>[AssemblySet]</c>, or the Eldeza assembly family by
    /// name.  Each selected assembly with participants contributes one representative type;
    /// assemblies with participants but no representable type are reported by name.
    /// </summary>
    [Localizable(false)]
    internal sealed class EldezaAssembliesRegistrationClosure
    {
        /// <summary>
        /// Fully qualified display names, with the global:: prefix from FullyQualifiedFormat,
        /// sorted ordinally and free of duplicates.
        /// </summary>
        public IReadOnlyCollection<string> RepresentativeTypeNames { get; }

        /// <summary>
        /// Simple assembly names; an assembly lands here only when it has participants but no type
        /// passed CanRepresentAssembly.
        /// </summary>
        public IReadOnlyCollection<string> UnrepresentableAssemblyNames { get; }

        private EldezaAssembliesRegistrationClosure(
            IReadOnlyCollection<string> representativeTypeNames,
            IReadOnlyCollection<string> unrepresentableAssemblyNames)
        {
            RepresentativeTypeNames = representativeTypeNames;
            UnrepresentableAssemblyNames = unrepresentableAssemblyNames;
        }

        public static EldezaAssembliesRegistrationClosure Build(
            Compilation compilation,
            RegisteredTypesProviderDeclaration declaration)
        {
            // Both are resolved once per Build; if a marker attribute type is missing from the
            // compilation, no assembly belongs to any set, or no type participates, respectively.
            var membership = AssemblySetMembership.Resolve(compilation);
            var contracts = ReflectionCollectedContracts.Resolve(compilation);
            // An ordinal SortedSet drops duplicate names and fixes the output order, whatever the
            // order of the references.
            var representatives = new SortedSet<string>(StringComparer.Ordinal);
            var unrepresentableAssemblyNames = new SortedSet<string>(StringComparer.Ordinal);
            foreach (var assembly in EnumerateCandidates(compilation))
            {
                if (!IsSelected(assembly, declaration, membership))
                {
                    continue;
                }

                var representative = FindRepresentativeType(
                    compilation, assembly, contracts, declaration.SetName, out var hasParticipants);
                // An assembly without participants is skipped silently, even when it has
                // accessible types, because FindRepresentativeType then returns null with
                // hasParticipants false.
                if (representative is not null)
                {
                    representatives.Add(representative.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat));
                }
                else if (hasParticipants)
                {
                    unrepresentableAssemblyNames.Add(assembly.Name);
                }
            }

            return new EldezaAssembliesRegistrationClosure(representatives, unrepresentableAssemblyNames);
        }

        /// <summary>
        /// Referenced assemblies plus the compiling assembly itself.
        /// </summary>
        private static IEnumerable<IAssemblySymbol> EnumerateCandidates(Compilation compilation)
        {
            // The compiling assembly is yielded last, so under Closure selection its own "Eldeza."
            // participants are listed as well.
            foreach (var assembly in compilation.SourceModule.ReferencedAssemblySymbols)
            {
                yield return assembly;
            }

            yield return compilation.Assembly;
        }

        private static bool IsSelected(
            IAssemblySymbol assembly,
            RegisteredTypesProviderDeclaration declaration,
            AssemblySetMembership membership)
        {
            // Marked requires [AssemblySet] to name exactly the declaration's set, compared
            // ordinally; Closure ignores markup and takes any assembly whose name starts with
            // "Eldeza.".
            switch (declaration.AssemblySelection)
            {
                case TypesProviderAssemblySelectionKind.Marked:
                    return membership.BelongsTo(assembly, declaration.SetName);
                case TypesProviderAssemblySelectionKind.Closure:
                    return EldezaAssemblies.Contains(assembly);
                default:
                    // Any other selection value selects no assembly, which yields an empty
                    // closure.
                    return false;
            }
        }

        private static INamedTypeSymbol? FindRepresentativeType(
            Compilation compilation,
            IAssemblySymbol assembly,
            ReflectionCollectedContracts contracts,
            DeliverySetName setName,
            out bool hasParticipants)
        {
            INamedTypeSymbol? representative = null;
            // A lower rank is better; starting at int.MaxValue lets the first representable type
            // win, since real ranks run from 0 to 3.
            var representativeRank = int.MaxValue;
            hasParticipants = false;
            foreach (var type in AssemblyTypesTraversal.EnumerateTopLevelTypes(assembly.GlobalNamespace))
            {
                var isParticipant = contracts.FindParticipationContract(type, setName) is not null;
                // Participation is recorded before the representability check, so an assembly
                // whose participants are all generic or inaccessible still counts as having
                // participants.
                hasParticipants |= isParticipant;
                if (!CanRepresentAssembly(type, compilation))
                {
                    continue;
                }

                var candidateRank = RepresentativeRank(type, isParticipant);
                // Ranks: public participant 0, non-public participant 1, public non-participant 2,
                // non-public non-participant 3; equal ranks go to the ordinally smaller name,
                // making the choice independent of traversal order.
                if (candidateRank < representativeRank
                    || (candidateRank == representativeRank && IsBetterRepresentative(type, representative)))
                {
                    representative = type;
                    representativeRank = candidateRank;
                }
            }

            // The chosen type need not participate itself: if every participant is
            // unrepresentable, a rank 2 or 3 type represents the assembly.
            return hasParticipants ? representative : null;
        }

        /// <summary>
        /// The type must be non-generic, top-level and accessible from the compiling assembly;
        /// non-public types of referenced assemblies pass only when Roslyn reports them accessible,
        /// for example through granted internals visibility.
        /// </summary>
        private static bool CanRepresentAssembly(INamedTypeSymbol? type, Compilation compilation)
            => type is not null
                && !type.IsGenericType
                && type.ContainingType is null
                && compilation.IsSymbolAccessibleWithin(type, compilation.Assembly);

        private static int RepresentativeRank(INamedTypeSymbol type, bool isParticipant)
        {
            // A non-public type adds 1, so among types that participate equally, a public one is
            // preferred.
            var internalVisibilityPenalty = type.DeclaredAccessibility != Accessibility.Public ? 1 : 0;
            return (isParticipant ? 0 : 2) + internalVisibilityPenalty;
        }

        private static bool IsBetterRepresentative(INamedTypeSymbol candidate, INamedTypeSymbol? than)
        {
            if (than is null)
            {
                return true;
            }

            // Example: between "Alpha" and "Beta", "Alpha" wins; only when metadata names are
            // equal does the namespace display string decide.
            var metadataNameComparison = string.CompareOrdinal(candidate.MetadataName, than.MetadataName);
            if (metadataNameComparison != 0)
            {
                return metadataNameComparison < 0;
            }

            return string.CompareOrdinal(
                       candidate.ContainingNamespace?.ToDisplayString(),
                       than.ContainingNamespace?.ToDisplayString()) < 0;
        }
    }
}
