/*
 * Enforces that reflection-collected contracts and their participants sit in assemblies marked
 * with the contract's set. The check runs only when API validation is on and both markups are
 * readable. It compares the compilation's own assembly against each enforced set, and per-type
 * analysis is registered only for the sets the assembly is missing from. For each named type, a
 * type that is itself a collected contract for such a set gets CW2008. Otherwise a type that
 * participates in such a contract gets CW2006. At most one diagnostic is reported per type.
 */
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using Eldeza.DeliveryGuards.Markers;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Diagnostics;

namespace Eldeza.DeliveryGuards.Analysis
{
	[Localizable(false)]
	[DiagnosticAnalyzer(LanguageNames.CSharp)]
	public sealed class ReflectionCollectedContractAnalyzer : DiagnosticAnalyzer
	{
		/// <summary>
		/// The API set is currently the only enforced set.
		/// </summary>
		private static readonly ImmutableArray<DeliverySetName> EnforcedSets
			= ImmutableArray.Create(EldezaApiDelivery.SetName);

		public override ImmutableArray<DiagnosticDescriptor> SupportedDiagnostics { get; }
			= ImmutableArray.Create(
				ReflectionCollectedContractDiagnostics.ReflectionCollectedContractParticipantOutsideSetRule,
				ReflectionCollectedContractDiagnostics.ReflectionCollectedContractOutsideSetRule);

		public override void Initialize(AnalysisContext context)
		{
			context.ConfigureGeneratedCodeAnalysis(GeneratedCodeAnalysisFlags.None);
			context.EnableConcurrentExecution();
			context.RegisterCompilationStartAction(RegisterUnmarkedAssemblyAnalysis);
		}

		private static void RegisterUnmarkedAssemblyAnalysis(CompilationStartAnalysisContext context)
		{
			if (!EldezaApiValidation.IsEnabled(context.Options))
			{
				return;
			}

			var membership = AssemblySetMembership.Resolve(context.Compilation);
			var contracts = ReflectionCollectedContracts.Resolve(context.Compilation);

			// Unresolvable markup is reported by the guard that owns it.
			if (!membership.CanRead || !contracts.CanRead)
			{
				return;
			}

			var assembly = context.Compilation.Assembly;

			// This is computed once per compilation and shared by every symbol callback.
			var missingSets = EnforcedSets
				.Where(setName => !membership.BelongsTo(assembly, setName))
				.ToImmutableArray();

			// An assembly that belongs to every enforced set registers no symbol action, so none
			// of its types are inspected.
			if (missingSets.Length is 0)
			{
				return;
			}

			context.RegisterSymbolAction(
				symbolContext => ReportReflectionCollectedContractUsage(symbolContext, contracts, missingSets),
				SymbolKind.NamedType);
		}

		private static void ReportReflectionCollectedContractUsage(
			SymbolAnalysisContext context,
			ReflectionCollectedContracts contracts,
			ImmutableArray<DeliverySetName> missingSets)
		{
			if (context.Symbol is not INamedTypeSymbol type)
			{
				return;
			}

			// All sets are checked for contracts before any set is checked for participation. A
			// type that is both a contract and a participant is therefore reported only as a
			// contract.
			foreach (var setName in missingSets)
			{
				if (contracts.IsCollectedFor(type, setName))
				{
					context.ReportDiagnostic(Diagnostic.Create(
						ReflectionCollectedContractDiagnostics.ReflectionCollectedContractOutsideSetRule,
						type.Locations.FirstOrDefault(),
						type.Name,
						type.ContainingAssembly.Name,
						setName.Value));

					// Returning after the first report keeps each type to one diagnostic, even
					// when it misses several sets.
					return;
				}
			}

			foreach (var setName in missingSets)
			{
				var participationContract = contracts.FindParticipationContract(type, setName);

				if (participationContract is not null)
				{
					context.ReportDiagnostic(Diagnostic.Create(
						ReflectionCollectedContractDiagnostics.ReflectionCollectedContractParticipantOutsideSetRule,
						type.Locations.FirstOrDefault(),
						type.Name,
						participationContract.Name,
						type.ContainingAssembly.Name,
						setName.Value));

					return;
				}
			}
		}
	}
}
