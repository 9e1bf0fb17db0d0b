/*
 * Holds the CW2005 descriptor, reported as an error when the API package root depends on an Eldeza
 * assembly that lacks the API set markup.
 */
using System.ComponentModel;
using Eldeza.DeliveryGuards.Markers;
using Microsoft.CodeAnalysis;

namespace Eldeza.DeliveryGuards.Analysis
{
	[Localizable(false)]
	internal static class ApiDeliveryDiagnostics
	{
		/// <summary>
		/// The doubled braces leave a literal {0} placeholder for the assembly name. The markup
		/// text is built once, when the class is first initialized, from the API set name.
		/// </summary>
		public static readonly DiagnosticDescriptor UnmarkedApiReferenceRule
			= new DiagnosticDescriptor(
				"CW2005",
				"Eldeza.Api.Package depends on an unmarked Eldeza assembly",
				$"Eldeza.Api.Package depends on {{0}}, but {{0}} is not marked with {AssemblySetMembership.DescribeMarkup(EldezaApiDelivery.SetName!.Value)}. Add the attribute to its AssemblyInfo.cs (the assembly will then ship in the package) or remove the dependency",
				"Architecture",
				DiagnosticSeverity.Error,
				isEnabledByDefault: true);
	}
}
