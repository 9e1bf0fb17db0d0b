/*
 * Holds the CW2007 descriptor for a declaration the delivery guards need but cannot find.
 */
using System.ComponentModel;
using Microsoft.CodeAnalysis;

namespace Eldeza.DeliveryGuards.Analysis
{
	[Localizable(false)]
	internal static class ApiGuardRequirementsDiagnostics
	{
		/// <summary>
		/// {0} is the assembly being compiled and {1} is the description of the unmet requirement.
		/// </summary>
		public static readonly DiagnosticDescriptor UnmetApiGuardRequirementRule
			= new DiagnosticDescriptor(
				"CW2007",
				"Declaration the delivery guards rely on is missing",
				"{0} cannot find {1}, so the delivery guards that rely on it stop reporting. Restore it or update the guard that requires it",
				"Architecture",
				DiagnosticSeverity.Error,
				isEnabledByDefault: true);
	}
}
