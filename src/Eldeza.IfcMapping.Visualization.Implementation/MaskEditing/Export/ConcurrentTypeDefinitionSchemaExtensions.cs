using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Export;

/// <summary>
/// Looks up the schema's type definitions by their ids.
/// </summary>
internal static class ConcurrentTypeDefinitionSchemaExtensions
{
	/// <summary>
	/// The schema's type definition of the id, if the schema holds it.
	/// </summary>
	public static bool TryGetTypeDefinition(this IConcurrentTypeDefinitionSchema schema, TypeDefinitionId typeDefinitionId,
		[MaybeNullWhen(false)] out ITypeDefinition typeDefinition)
	{
		Guard.ThrowIf.Argument.IsNull(schema, nameof(schema));

		typeDefinition = schema.TypeDefinitions.FirstOrDefault(type => type.TypeDefinitionId.Equals(typeDefinitionId));
		return typeDefinition != null;
	}
}
