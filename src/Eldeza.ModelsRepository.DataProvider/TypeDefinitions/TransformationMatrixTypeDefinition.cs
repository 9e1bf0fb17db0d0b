using JetBrains.Annotations;
using System;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    /// <inheritdoc />
    [PublicAPI]
    [TypeDefinition]
    internal sealed class TransformationMatrixTypeDefinition : ITypeDefinition
    {
        /// <inheritdoc />
        public Type ValueType => typeof(TransformationMatrix);

        /// <inheritdoc />
        public string LocalizedName { get; } = Strings.Matrix3D;

        /// <inheritdoc />
        public IDtoConverter DtoConverter { get; } = new DtoTransformationMatrixConverter();

        /// <inheritdoc />
        public bool CanUseInCustomFamilies => true;

        /// <inheritdoc />
        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("4F67F5AD-6AD6-4057-B4F0-AB4F8B73F8D7"));

        /// <inheritdoc />
        public IDataField CreateField() => new DataField<TransformationMatrix>(TransformationMatrix.Identity);
    }
}
