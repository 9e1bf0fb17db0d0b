/*
 * Defines the two errors for reflection-collected contract usage in an assembly outside the
 * contract's set. CW2006 covers a participant type and CW2008 covers the contract itself.
 */
using System.ComponentModel;
using Eldeza.DeliveryGuards.Markers;
using Microsoft.CodeAnalysis;

namespace Eldeza.DeliveryGuards.Analysis
{
	[Localizable(false)]
	internal static class ReflectionCollectedContractDiagnostics
	{
		/// <summary>
		/// The placeholder text "{3}" is passed to DescribeMarkup in place of a set name, and the
		/// analyzer supplies the set name as argument {3}. Arguments are: {0} type, {1} contract,
		/// {2} assembly, {3} set.
		/// </summary>
		public static readonly DiagnosticDescriptor ReflectionCollectedContractParticipantOutsideSetRule
			= new DiagnosticDescriptor(
				"CW2006",
				"Participant of a reflection-collected contract is outside the contract's set",
				$"Type {{0}} participates in the reflection-collected contract {{1}}, but its assembly {{2}} is not marked with {AssemblySetMembership.DescribeMarkup("{3}")}, so the {{3}} types provider will not find it. Add the attribute to the AssemblyInfo.cs of {{2}} or stop using {{1}}",
				"Architecture",
				DiagnosticSeverity.Error,
				isEnabledByDefault: true);

		/// <summary>
		/// Arguments are: {0} contract type, {1} its assembly, {2} set name. "{2}" goes to both
		/// markup descriptions so the same set fills them.
		/// </summary>
		public static readonly DiagnosticDescriptor ReflectionCollectedContractOutsideSetRule
			= new DiagnosticDescriptor(
				"CW2008",
				"Reflection-collected contract is declared outside its set",
				$"Contract {{0}} is marked with {ReflectionCollectedContracts.DescribeMarkup("{2}")}, but its assembly {{1}} is not marked with {AssemblySetMembership.DescribeMarkup("{2}")}. Add the attribute to the AssemblyInfo.cs of {{1}} or remove the contract marking",
				"Architecture",
				DiagnosticSeverity.Error,
				isEnabledByDefault: true);
	}
}
