/*
 * Defines ProjectionTransformationMatrix as a field type kept out of custom families; new fields
 * start at the Identity matrix, and the display name comes from the Matrix3D resource.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class ProjectionTransformationMatrixTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(ProjectionTransformationMatrix);

        /// <summary>
        /// LocalizedName, DtoConverter and TypeDefinitionId are expression-bodied, so the name is
        /// read, the converter built and the id constructed anew on each access rather than once
        /// per instance.
        /// </summary>
        public string LocalizedName => Strings.Matrix3D;

        public IDtoConverter DtoConverter => new DtoProjectionTransformationMatrixConverter();

        public TypeDefinitionId TypeDefinitionId => new TypeDefinitionId(new Guid("302B53D5-067E-414E-AFBD-D908C1203566"));
        
        public bool CanUseInCustomFamilies => false;

        public IDataField CreateField() => new DataField<ProjectionTransformationMatrix>(ProjectionTransformationMatrix.Identity);
    }
}
