using System;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using Eldeza.DeliveryGuards.Markers;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Diagnostics;

namespace Eldeza.DeliveryGuards.Analysis
{
	/// <summary>
	/// Reports each Eldeza assembly that the API root depends on, itself included, when it is not
	/// marked as a member of the API set.
	/// </summary>
	[Localizable(false)]
	[DiagnosticAnalyzer(LanguageNames.CSharp)]
	public sealed class ApiDeliveryAnalyzer : DiagnosticAnalyzer
	{
		public override ImmutableArray<DiagnosticDescriptor> SupportedDiagnostics { get; }
			= ImmutableArray.Create(ApiDeliveryDiagnostics.UnmarkedApiReferenceRule);

		public override void Initialize(AnalysisContext context)
		{
			context.ConfigureGeneratedCodeAnalysis(GeneratedCodeAnalysisFlags.None);
			context.EnableConcurrentExecution();
			context.RegisterCompilationAction(AnalyzeCompilation);
		}

		private static void AnalyzeCompilation(CompilationAnalysisContext context)
		{
			// Runs only when validation is enabled by options and the compilation is the API
			// delivery root.
			if (!EldezaApiValidation.IsEnabled(context.Options) ||
				!EldezaApiDelivery.IsRoot(context.Compilation))
			{
				return;
			}

			var compilation = context.Compilation;
			var membership = AssemblySetMembership.Resolve(compilation);

			// Unresolvable markup is reported by its own guard; do not flag
			// every Eldeza assembly because of it.
			if (!membership.CanRead)
			{
				return;
			}

			// The compilation's own assembly is added so that the root itself must also carry the
			// set markup.
			var references = compilation.SourceModule.ReferencedAssemblySymbols.Concat(new[] { compilation.Assembly });

			// Ordinal name order keeps the diagnostics deterministic across builds.
			foreach (var assembly in references.OrderBy(assembly => assembly.Name, StringComparer.Ordinal))
			{
				if (RequiresSetMarkup(assembly, membership))
				{
					context.ReportDiagnostic(Diagnostic.Create(
						ApiDeliveryDiagnostics.UnmarkedApiReferenceRule,
						Location.None,
						assembly.Name));
				}
			}
		}

		private static bool RequiresSetMarkup(IAssemblySymbol assembly, AssemblySetMembership membership)
		{
			// Non-Eldeza references never need the markup.
			return EldezaAssemblies.Contains(assembly) && !membership.BelongsTo(assembly, EldezaApiDelivery.SetName);
		}
	}
}
