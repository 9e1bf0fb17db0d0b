/*
 * Looks up a schema version's value type correspondence for a type definition, either for a given
 * IFC data type or the default. Both read one dictionary keyed by type definition and return false
 * with null when it has no entry.
 */
using System.Diagnostics.CodeAnalysis;

using Eldeza.IfcMapping.Visualization;

using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.StandardDefinitions;

internal sealed partial class	ConcurrentIfcValueTypeCorrespondencesProvider
{
	private sealed partial class	VersionCorrespondences
	{
		public	bool	TryGetCorrespondence (	TypeDefinitionId			typeDefinitionId,
												IfcTypeInfo					ifcDataType,
												[MaybeNullWhen(false)]
												out IfcValueTypeCorrespondence	correspondence )
		{
			if ( this._correspondencesByTypeDefinition.TryGetValue(typeDefinitionId, out TypeDefinitionCorrespondences? typeCorrespondences) )
			{
				// A known type definition still fails here when it has no entry for this data
				// type; the default is not tried.
				return typeCorrespondences.ByIfcDataType.TryGetValue(ifcDataType, out correspondence);
			}

			correspondence = null;
			return false;
		}

		public	bool	TryGetDefaultCorrespondence (	TypeDefinitionId			typeDefinitionId,
														[MaybeNullWhen(false)]
														out IfcValueTypeCorrespondence	correspondence )
		{
			if ( this._correspondencesByTypeDefinition.TryGetValue(typeDefinitionId, out TypeDefinitionCorrespondences? typeCorrespondences) )
			{
				correspondence = typeCorrespondences.Default;
				return true;
			}

			correspondence = null;
			return false;
		}
	}
}
