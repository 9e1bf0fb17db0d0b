/*
 * Roslyn source generator that implements an assembly's types-provider method with the
 * representatives chosen by EldezaAssembliesRegistrationClosure. Execute first emits the
 * validation marker for the catalog root, then requires the declaration head and the partial
 * method to both exist and match; otherwise it reports one unusability diagnostic and adds no
 * provider source. Past those checks the provider file is always added, with no representatives
 * when the declaration is unusable or selects nothing. The flag from the root marker step is
 * passed to the head marker step, so at most one marker file is added per compilation.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.CodeAnalysis;

namespace Eldeza.DeliveryGuards.Generation
{
    /// <summary>
    /// Implements the partial <c>TypesProvider()</c> of the assembly's own
    /// <c>[RegisteredTypesProvider]</c> declaration, listing one representative type per selected
    /// assembly.  An unusable declaration is reported and still yields a provider without
    /// representatives.  When the build requests Eldeza.Api validation, the validation marker is
    /// emitted once, either for the catalog root or for a marked-set declaration.
    /// </summary>
    [Localizable(false)]
    [Generator]
    public sealed class RegisteredTypesProviderGenerator : ISourceGenerator
    {
        /// <summary>
        /// Shared empty list, used when the declaration is unusable, so the renderer still produces
        /// a provider with no entries.
        /// </summary>
        private static readonly IReadOnlyCollection<string> NoRepresentatives = new string[0];

        public void Initialize(GeneratorInitializationContext context)
        {
        }

        public void Execute(GeneratorExecutionContext context)
        {
            string assemblyName = context.Compilation.Assembly.Name;
            // This runs before any declaration check, so the catalog root gets its marker even
            // when it has no provider declaration or the declaration is rejected.
            var validationMarkerIsEmitted = EmitDeliveryRootValidationMarker(context);
            var providerMethodIsDeclared = TypesProviderPartialMethodExtensions.IsDeclared(context.Compilation);
            var provider = RegisteredTypesProviderHead.FindDeclaration(context.Compilation);
            // With no head, a declared partial method is reported because nothing would implement
            // it; without either one, nothing is reported, and no source is added in both cases.
            if (provider is null)
            {
                if (providerMethodIsDeclared)
                {
                    ReportUnusableDeclaration(
                        context,
                        UnusableDeclarationReason.UndeclaredTypesProviderHead(assemblyName));
                }
                return;
            }

            if (!providerMethodIsDeclared)
            {
                ReportUnusableDeclaration(
                    context,
                    UnusableDeclarationReason.UndeclaredTypesProviderMethod(assemblyName));
                return;
            }

            // A declared method that fails the implementation match is reported, and no source is
            // added.
            if (!TypesProviderPartialMethodExtensions.MatchesImplementation(context.Compilation))
            {
                ReportUnusableDeclaration(
                    context,
                    UnusableDeclarationReason.MismatchedTypesProviderMethod(assemblyName));
                return;
            }

            var representatives = NoRepresentatives;
            if (provider.IsUsable)
            {
                var validDeclaration = provider.Declaration;
                var closure = EldezaAssembliesRegistrationClosure.Build(context.Compilation, validDeclaration);
                // Each assembly with participants but no nameable type gets its own diagnostic,
                // carrying that assembly's name and the compiling assembly's name.
                foreach (var unrepresentableAssemblyName in closure.UnrepresentableAssemblyNames)
                {
                    context.ReportDiagnostic(Diagnostic.Create(
                        TypesProviderGenerationDiagnostics.UnrepresentableParticipantAssemblyRule,
                        Location.None,
                        unrepresentableAssemblyName,
                        assemblyName));
                }

                representatives = closure.RepresentativeTypeNames;
                // An empty closure is reported as a set without participants, yet the empty
                // provider is still added; the head marker is considered only when the closure is
                // non-empty.
                if (representatives.Count == 0)
                {
                    ReportUnusableDeclaration(
                        context,
                        UnusableDeclarationReason.SetHasNoParticipants(
                            validDeclaration.SetName, validDeclaration.AssemblySelection));
                }
                else
                {
                    EmitHeadValidationMarker(context, validDeclaration, validationMarkerIsEmitted);
                }
            }
            else
            {
                // The stored reason is reported, and execution falls through to add a provider
                // without representatives.
                ReportUnusableDeclaration(context, provider.UnusabilityReason);
            }

            // The hint name is fixed, so one provider file is added per compilation.
            context.AddSource(
                "RegisteredTypesProvider.g.cs",
                RegisteredTypesProviderRenderer.Render(assemblyName, representatives));
        }

        private static void ReportUnusableDeclaration(
            GeneratorExecutionContext context,
            UnusableDeclarationReason reason)
        {
            context.ReportDiagnostic(Diagnostic.Create(
                TypesProviderGenerationDiagnostics.UnusableRegisteredTypesProviderDeclarationRule,
                Location.None,
                context.Compilation.Assembly.Name,
                reason.Description));
        }

        /// <summary>
        /// Requires both the root assembly name and the enabled build property; the returned flag
        /// lets Execute suppress the head marker.
        /// </summary>
        private static bool EmitDeliveryRootValidationMarker(GeneratorExecutionContext context)
        {
            if (!EldezaApiDelivery.IsRoot(context.Compilation)
                || !EldezaApiValidation.IsEnabled(context.AnalyzerConfigOptions))
            {
                return false;
            }

            EmitValidationMarker(context);
            return true;
        }

        /// <summary>
        /// A marked-set declaration emits the validation marker when validation is requested and
        /// the root has not already emitted it.
        /// </summary>
        private static void EmitHeadValidationMarker(
            GeneratorExecutionContext context,
            RegisteredTypesProviderDeclaration declaration,
            bool markerIsEmitted)
        {
            // Closure-selection declarations never emit the marker; Marked ones do only when
            // validation is enabled and the root has not already emitted it.
            if (markerIsEmitted
                || declaration.AssemblySelection != TypesProviderAssemblySelectionKind.Marked
                || !EldezaApiValidation.IsEnabled(context.AnalyzerConfigOptions))
            {
                return;
            }

            EmitValidationMarker(context);
        }

        private static void EmitValidationMarker(GeneratorExecutionContext context)
        {
            // The run stamp is the trimmed property text, or null when the property is absent or
            // blank.
            context.AddSource(
                EldezaApiValidationMarkerRenderer.GeneratedFileName,
                EldezaApiValidationMarkerRenderer.Render(
                    EldezaApiValidation.FindRunStamp(context.AnalyzerConfigOptions)));
        }
    }
}
