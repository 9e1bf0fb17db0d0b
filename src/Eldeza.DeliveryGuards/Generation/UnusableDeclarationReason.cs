/*
 * Builds the texts explaining why a types provider head declaration cannot be used. The private
 * constructor means each instance comes from a named factory, and Description is fixed on
 * creation. Each text is a lowercase clause that refers to the declaration through Declaration(),
 * which renders the attribute usage with placeholders. Three factories cover the pairing of head
 * and partial method: a head without the method, a method without the head, and a method whose
 * signature differs from the generated one.
 */
using System.ComponentModel;
using Eldeza.DeliveryGuards.Markers;

namespace Eldeza.DeliveryGuards.Generation
{
	[Localizable(false)]
	internal sealed class UnusableDeclarationReason
	{
		private UnusableDeclarationReason(string description)
		{
			Description = description;
		}

		public string Description { get; }

		public static UnusableDeclarationReason MissingSetName()
		{
			return new UnusableDeclarationReason($"{DeclaredBy()} has no set name");
		}

		public static UnusableDeclarationReason SetNameWithSurroundingWhitespace(string setName)
		{
			return new UnusableDeclarationReason(
				$"{DeclaredBy()} names the set \"{setName}\" with leading or trailing whitespace, while set names are compared exactly");
		}

		public static UnusableDeclarationReason UnreadableAssemblySelection()
		{
			return new UnusableDeclarationReason($"the assembly selection in {DeclaredBy()} cannot be read");
		}

		public static UnusableDeclarationReason UnknownAssemblySelection(string assemblySelectionName)
		{
			return new UnusableDeclarationReason(
				$"{DeclaredBy()} names the unknown assembly selection {assemblySelectionName}; only Marked and Closure are supported");
		}

		/// <summary>
		/// Marked limits the search to assemblies marked with the set; any other selection searches
		/// every Eldeza assembly in the closure.
		/// </summary>
		public static UnusableDeclarationReason SetHasNoParticipants(
			DeliverySetName setName,
			TypesProviderAssemblySelectionKind assemblySelection)
		{
			// Only Marked narrows the wording. For example, set "Api" with Marked says no assembly
			// marked with the Api set markup; Closure says no Eldeza assembly.
			var marked = assemblySelection == TypesProviderAssemblySelectionKind.Marked
				? $"no assembly marked with {AssemblySetMembership.DescribeMarkup(setName.Value)}"
				: "no Eldeza assembly";

			return new UnusableDeclarationReason(
				$"{marked} in its closure, itself included, declares participants of contracts marked with {ReflectionCollectedContracts.DescribeMarkup(setName.Value)}");
		}

		public static UnusableDeclarationReason UndeclaredTypesProviderHead(string assemblyName)
		{
			// This reason covers the method being present while the head attribute is absent.
			return new UnusableDeclarationReason(
				$"it declares the partial method {TypesProviderPartialMethodExtensions.QualifiedName(assemblyName)}, but not {Declaration()}");
		}

		public static UnusableDeclarationReason UndeclaredTypesProviderMethod(string assemblyName)
		{
			return new UnusableDeclarationReason(
				$"it declares a types provider head, but not the partial method {TypesProviderPartialMethodExtensions.QualifiedName(assemblyName)}");
		}

		public static UnusableDeclarationReason MismatchedTypesProviderMethod(string assemblyName)
		{
			// The expected signature is quoted so the mismatch can be compared directly.
			return new UnusableDeclarationReason(
				$"it declares the partial method {TypesProviderPartialMethodExtensions.QualifiedName(assemblyName)} with a signature other than the generated implementation {TypesProviderPartialMethodExtensions.ImplementationSignature}");
		}

		private static string DeclaredBy()
		{
			return $"its declaration {Declaration()}";
		}

		private static string Declaration()
		{
			// The attribute and enum names come from RegisteredTypesProviderHead constants, so
			// renaming them there updates these texts too.
			return $"[assembly: {RegisteredTypesProviderHead.AttributeUsageName}(\"<set name>\", {RegisteredTypesProviderHead.AssemblySelectionTypeName}.<assembly selection>)]";
		}
	}
}
