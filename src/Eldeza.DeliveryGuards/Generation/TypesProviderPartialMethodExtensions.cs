/*
 * Describes and finds the static partial method CreateProvider on a RegisteredTypes class
 * qualified by the assembly name. The method is looked up only in the compilation's own assembly.
 * IsDeclared accepts any static partial definition with that name. MatchesImplementation also
 * requires a void return and a single ref parameter of the core TypesProvider type.
 * ImplementationSignature is that signature as text, for use in messages.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.CodeAnalysis;

namespace Eldeza.DeliveryGuards.Generation
{
	[Localizable(false)]
	internal static class TypesProviderPartialMethodExtensions
	{
		private const string ClassName = "RegisteredTypes";

		public const string MethodName = "CreateProvider";

		public const string ParameterName = "provider";

		/// <summary>
		/// The nullable ref parameter lets the implementation leave or replace the provider passed
		/// in.
		/// </summary>
		public static readonly string ImplementationSignature =
			$"static partial void {MethodName}(ref {EldezaCoreContainerMetadata.TypesProvider.GlobalName}? {ParameterName})";

		public static QualifiedTypeName ContainingClass(string assemblyName)
		{
			return new QualifiedTypeName(assemblyName, ClassName);
		}

		public static string QualifiedName(string assemblyName)
		{
			// For example, assembly "A" gives the metadata name of A's RegisteredTypes, followed
			// by ".CreateProvider".
			return ContainingClass(assemblyName).MetadataName + "." + MethodName;
		}

		public static bool IsDeclared(Compilation compilation)
		{
			return FindDefinitions(compilation).Any();
		}

		public static bool MatchesImplementation(Compilation compilation)
		{
			return FindDefinitions(compilation).Any(HasImplementationSignature);
		}

		private static IEnumerable<IMethodSymbol> FindDefinitions(Compilation compilation)
		{
			var containingClass = compilation.Assembly.GetTypeByMetadataName(
				ContainingClass(compilation.Assembly.Name).MetadataName);

			if (containingClass is null)
			{
				return Enumerable.Empty<IMethodSymbol>();
			}

			return containingClass.GetMembers(MethodName)
				.OfType<IMethodSymbol>()
				.Where(method => method is not null && method.IsStatic && method.IsPartialDefinition);
		}

		private static bool HasImplementationSignature(IMethodSymbol method)
		{
			// All four conditions must hold. For example, a single out parameter fails the
			// RefKind.Ref test.
			return method.ReturnsVoid &&
				method.Parameters.Length == 1 &&
				method.Parameters[0].RefKind == RefKind.Ref &&
				EldezaCoreContainerMetadata.TypesProvider.Matches(method.Parameters[0].Type);
		}
	}
}
