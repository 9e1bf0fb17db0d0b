/*
 * Describes the compressed mesh value type and, unlike its neighbours, bars it from custom
 * families. Its properties are expression-bodied, so every read of DtoConverter creates a new
 * DtoMeshConverter and every read of TypeDefinitionId builds a new identifier object.
 */
using Eldeza.Mesh;
using Eldeza.MeshCompression;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions;

/// <summary>
/// Определение типа <see cref="CompressedMesh"/>.
/// </summary>
[Internal]
[TypeDefinition]
internal sealed class CompressedMeshTypeDefinition : ITypeDefinition
{
	/// <inheritdoc />
	public Type ValueType => typeof(CompressedMesh);

	/// <inheritdoc />
	public string LocalizedName => Strings.Mesh;

	/// <inheritdoc />
	public IDtoConverter DtoConverter => new DtoMeshConverter();

	/// <inheritdoc />
	public TypeDefinitionId TypeDefinitionId => new TypeDefinitionId(new Guid("b93e2890-99cb-4234-bbda-40c1a0430369"));

	/// <inheritdoc />
	public bool CanUseInCustomFamilies => false;

	/// <inheritdoc />
	public IDataField CreateField()
	{
		// The default value comes from compressing Mesh.Empty, and this compression runs again on
		// every call.
		return new DataField<CompressedMesh>(MeshCompressor.ToCompressedMesh(Eldeza.Mesh.Mesh.Empty));
	}
}
