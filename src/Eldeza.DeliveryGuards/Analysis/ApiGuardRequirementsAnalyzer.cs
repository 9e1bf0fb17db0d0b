/*
 * Checks at compilation level that the declarations the delivery guards depend on still exist. If
 * the assembly declares a types provider head, each declaring type in
 * TypesProviderReflectionQueries must resolve and must declare each query listed for it. If API
 * validation is enabled and the compilation is the API root, the set membership markup and the
 * reflection-collected contract markup must be readable. Each unmet requirement becomes one CW2007
 * error with no source location, naming this assembly and describing the requirement.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using Eldeza.DeliveryGuards.Generation;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Diagnostics;

namespace Eldeza.DeliveryGuards.Analysis
{
	[Localizable(false)]
	[DiagnosticAnalyzer(LanguageNames.CSharp)]
	public sealed class ApiGuardRequirementsAnalyzer : DiagnosticAnalyzer
	{
		public override ImmutableArray<DiagnosticDescriptor> SupportedDiagnostics { get; }
			= ImmutableArray.Create(ApiGuardRequirementsDiagnostics.UnmetApiGuardRequirementRule);

		public override void Initialize(AnalysisContext context)
		{
			context.ConfigureGeneratedCodeAnalysis(GeneratedCodeAnalysisFlags.None);
			context.EnableConcurrentExecution();
			context.RegisterCompilationAction(AnalyzeCompilation);
		}

		private static void AnalyzeCompilation(CompilationAnalysisContext context)
		{
			// This check comes before the validation option gate, so assemblies with a types
			// provider head are checked even when API validation is off.
			if (RegisteredTypesProviderHead.IsDeclared(context.Compilation))
			{
				ReportMissingTypesProviderReflectionQueries(context);
			}

			if (!EldezaApiValidation.IsEnabled(context.Options))
			{
				return;
			}

			if (EldezaApiDelivery.IsRoot(context.Compilation))
			{
				// The delivery and contract analyzers return silently on unreadable markup, so
				// this is where that problem surfaces.
				ReportUnresolvableMarkup(context);
			}
		}

		private static void ReportUnresolvableMarkup(CompilationAnalysisContext context)
		{
			if (!Markers.AssemblySetMembership.Resolve(context.Compilation).CanRead)
			{
				Report(context, UnmetApiGuardRequirement.UnresolvableMarkup(Markers.AssemblySetMembership.AttributeName));
			}

			if (!Markers.ReflectionCollectedContracts.Resolve(context.Compilation).CanRead)
			{
				Report(context, UnmetApiGuardRequirement.UnresolvableMarkup(Markers.ReflectionCollectedContracts.AttributeName));
			}
		}

		private static void ReportMissingTypesProviderReflectionQueries(CompilationAnalysisContext context)
		{
			foreach (var requirement in FindMissingTypesProviderReflectionQueries(context.Compilation))
			{
				Report(context, requirement);
			}
		}

		private static IReadOnlyCollection<UnmetApiGuardRequirement> FindMissingTypesProviderReflectionQueries(
			Compilation compilation)
		{
			var missing = new List<UnmetApiGuardRequirement>();

			foreach (var declaringTypeName in TypesProviderReflectionQueries.DeclaringTypes)
			{
				var declaringType = declaringTypeName.Resolve(compilation);

				if (declaringType is null)
				{
					// A declaring type that cannot be resolved is reported once, and its queries
					// are skipped rather than each reported as missing.
					missing.Add(UnmetApiGuardRequirement.MissingQueryDeclaringType(declaringTypeName));
					continue;
				}

				foreach (var query in TypesProviderReflectionQueries.All)
				{
					// Only the queries belonging to the current declaring type are tested against
					// it.
					if (query.DeclaringType == declaringTypeName && !IsDeclared(declaringType, query))
					{
						missing.Add(UnmetApiGuardRequirement.MissingQuery(query));
					}
				}
			}

			return missing;
		}

		private static bool IsDeclared(INamedTypeSymbol type, TypesProviderReflectionQuery query)
		{
			// GetMembers returns every overload with that name, and any single one matching the
			// query is enough.
			foreach (var member in type.GetMembers(query.Name))
			{
				if (query.MatchesDeclaration(member))
				{
					return true;
				}
			}

			return false;
		}

		private static void Report(CompilationAnalysisContext context, UnmetApiGuardRequirement requirement)
		{
			// Location.None is used because the requirement belongs to the whole compilation, not
			// to a source span.
			context.ReportDiagnostic(Diagnostic.Create(
				ApiGuardRequirementsDiagnostics.UnmetApiGuardRequirementRule,
				Location.None,
				context.Compilation.Assembly.Name,
				requirement.Description));
		}
	}
}
