/*
 * Finds and parses the assembly-level types provider head attribute on the compilation's own
 * assembly. IsDeclared only tests whether the attribute is present. FindDeclaration returns null
 * when it is absent, and otherwise a reading that is either usable or unusable with a reason.
 * Argument 0 must be a non-blank set name with no surrounding whitespace. Argument 1 must be an
 * enum constant whose member name is Marked or Closure.
 */
using System.ComponentModel;
using System.Linq;
using Eldeza.DeliveryGuards.Markers;
using Microsoft.CodeAnalysis;

namespace Eldeza.DeliveryGuards.Generation
{
	[Localizable(false)]
	internal static class RegisteredTypesProviderHead
	{
		/// <summary>
		/// This constant and the next ones appear both in user-facing reason texts and in the
		/// member-name match of FindAssemblySelection.
		/// </summary>
		public const string AttributeUsageName = "TypesRegistryHead";

		public const string AssemblySelectionTypeName = "TypesRegistryComposition";

		public const string MarkedAssemblySelectionName = "Marked";

		public const string ClosureAssemblySelectionName = "Closure";

		private static readonly QualifiedTypeName AttributeName
			= DeliveryMarkup.AttributeName(AttributeUsageName);

		public static bool IsDeclared(Compilation compilation)
		{
			return FindDeclarationAttribute(compilation) is not null;
		}

		public static RegisteredTypesProviderDeclarationReading FindDeclaration(Compilation compilation)
		{
			var declared = FindDeclarationAttribute(compilation);

			return declared is null
				? null
				: ReadDeclaration(declared);
		}

		private static RegisteredTypesProviderDeclarationReading ReadDeclaration(AttributeData declared)
		{
			var setName = ReadSetName(declared);

			// Null, empty, and whitespace-only names all give the same missing-name reason.
			if (setName is null || setName.Trim().Length is 0)
			{
				return Unusable(UnusableDeclarationReason.MissingSetName());
			}

			// Padding is rejected rather than trimmed. For example, " Api" trims to length 3
			// against 4, so it is reported instead of silently becoming "Api".
			if (setName.Trim().Length != setName.Length)
			{
				return Unusable(UnusableDeclarationReason.SetNameWithSurroundingWhitespace(setName));
			}

			var assemblySelectionArgument = TryReadArgument(declared, 1, out var argument);

			// The argument must be typed as an enum and carry a value; any other type or a null
			// value is unreadable.
			if (!assemblySelectionArgument ||
				argument.Type is not { TypeKind: TypeKind.Enum } enumType ||
				argument.Value is null)
			{
				return Unusable(UnusableDeclarationReason.UnreadableAssemblySelection());
			}

			// The selection is matched by member name, not numeric value. For example, if value 1
			// maps to the field named Closure, the result is
			// TypesProviderAssemblySelectionKind.Closure whatever the enum's numbering.
			var memberName = FindMemberName(enumType, argument.Value);
			var assemblySelection = FindAssemblySelection(memberName);

			if (assemblySelection is null)
			{
				// When no member has the value, memberName is null and the raw value is shown
				// instead, for example "7".
				return Unusable(UnusableDeclarationReason.UnknownAssemblySelection(memberName ?? argument.Value.ToString()));
			}

			return RegisteredTypesProviderDeclarationReading.Usable(
				new RegisteredTypesProviderDeclaration(
					new DeliverySetName(setName),
					(TypesProviderAssemblySelectionKind)assemblySelection));
		}

		private static AttributeData FindDeclarationAttribute(Compilation compilation)
		{
			var attributeType = AttributeName.Resolve(compilation);

			if (attributeType is null)
			{
				return null;
			}

			// Only the first matching attribute is read.
			foreach (var attribute in compilation.Assembly.GetAttributes())
			{
				if (SymbolEqualityComparer.Default.Equals(attribute.AttributeClass, attributeType))
				{
					return attribute;
				}
			}

			return null;
		}

		private static string ReadSetName(AttributeData declared)
		{
			// A non-string constant yields null here and is reported as a missing set name.
			return TryReadArgument(declared, 0, out var argument)
				? argument.Value as string
				: null;
		}

		private static string FindMemberName(ITypeSymbol enumType, object value)
		{
			return enumType.GetMembers()
				.OfType<IFieldSymbol>()
				.FirstOrDefault(field => field.HasConstantValue && Equals(field.ConstantValue, value))
				?.Name;
		}

		private static TypesProviderAssemblySelectionKind? FindAssemblySelection(string memberName)
		{
			return memberName switch
			{
				MarkedAssemblySelectionName => TypesProviderAssemblySelectionKind.Marked,
				ClosureAssemblySelectionName => TypesProviderAssemblySelectionKind.Closure,
				_ => null
			};
		}

		private static bool TryReadArgument(
			AttributeData declared,
			int index,
			out TypedConstant argument)
		{
			var arguments = declared.ConstructorArguments;

			// Missing or erroneous arguments give false and a default constant, so callers never
			// index past the list.
			if (arguments.Length <= index || arguments[index].Kind == TypedConstantKind.Error)
			{
				argument = default;
				return false;
			}

			argument = arguments[index];
			return true;
		}

		private static RegisteredTypesProviderDeclarationReading Unusable(UnusableDeclarationReason reason)
		{
			return RegisteredTypesProviderDeclarationReading.Unusable(reason);
		}
	}
}
