/*
 * Holds the errors raised while generating a registered types provider: CW2004 for an assembly the
 * head cannot reference, and CW2012 for an unusable declaration.
 */
using System.ComponentModel;
using Eldeza.DeliveryGuards.Markers;
using Microsoft.CodeAnalysis;

namespace Eldeza.DeliveryGuards.Generation
{
	[Localizable(false)]
	internal static class TypesProviderGenerationDiagnostics
	{
		/// <summary>
		/// {0} is the participant assembly and {1} is the head. The fix text lists the two ways to
		/// make a type of {0} referenceable.
		/// </summary>
		public static readonly DiagnosticDescriptor UnrepresentableParticipantAssemblyRule
			= new DiagnosticDescriptor(
				"CW2004",
				"Types provider head cannot reference an assembly with participants",
				"Assembly {0} has participants of reflection-collected contracts, but the types provider head {1} cannot reference any non-generic top-level type of it. Add a public non-generic top-level type to {0} or open it to {1} with InternalsVisibleTo",
				"Architecture",
				DiagnosticSeverity.Error,
				isEnabledByDefault: true);

		/// <summary>
		/// {1} follows a colon mid-sentence, which fits the reason texts in
		/// UnusableDeclarationReason because they all start in lowercase.
		/// </summary>
		public static readonly DiagnosticDescriptor UnusableRegisteredTypesProviderDeclarationRule
			= new DiagnosticDescriptor(
				"CW2012",
				"Registered types provider cannot be generated",
				$"Assembly {{0}} cannot get a registered types provider: {{1}}. Fix the types provider head declaration or remove it from this assembly",
				"Architecture",
				DiagnosticSeverity.Error,
				isEnabledByDefault: true);
	}
}
