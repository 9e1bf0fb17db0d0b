/*
 * Defines SurfaceIncutPoints as a field type kept out of custom families, with a display name, DTO
 * converter and fixed id; new fields start at SurfaceIncutPoints.Empty.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
	internal sealed class SurfaceIncutPointsTypeDefinition : ITypeDefinition
	{
		public Type ValueType => typeof(SurfaceIncutPoints);

	    public bool CanUseInCustomFamilies => false;

	    public IDataField CreateField()
		{
			// A new DataField is created per call around the shared Empty value, with a type
			// argument matching ValueType.
			return new DataField<SurfaceIncutPoints>(SurfaceIncutPoints.Empty);
		}

		public string LocalizedName { get; } = Strings.SurfaceIncutPoints;

		public IDtoConverter DtoConverter { get; } = new DtoSurfaceIncutPointsConverter();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("790E490C-1E44-4296-B15D-9462F53F5964"));
	}
}
