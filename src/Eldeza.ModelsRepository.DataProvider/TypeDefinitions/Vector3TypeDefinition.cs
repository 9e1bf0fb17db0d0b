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
    internal sealed class Vector3TypeDefinition : ITypeDefinition
    {
        /// <inheritdoc />
        public Type ValueType => typeof(Vector3);

        /// <inheritdoc />
        public string LocalizedName { get; } = Strings.Vector3;

        /// <inheritdoc />
        public IDtoConverter DtoConverter { get; } = new DtoVector3Converter();

        /// <inheritdoc />
        public bool CanUseInCustomFamilies => true;

        /// <inheritdoc />
        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("068A6336-3D2B-468E-84BA-DDFBC4FAC427"));

        /// <inheritdoc />
        public IDataField CreateField() => new DataField<Vector3>(Vector3.Zero);
    }
}
