/*
 * Shared base for providers that build merge data when a single value field of a custom family
 * description is set. Each subclass fixes which field it handles by passing a field id to the
 * constructor. GetData reads the family description for the written object's model and lets the
 * operation build its data from that description and the type-definition schema.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.Utils;
using Eldeza.Collaboration.Merge.Data.Providers.PropertyDescription;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.CustomFamilyDesc
{
    /// <summary>
    /// Abstract so that each concrete subclass binds exactly one value field.
    /// </summary>
    internal abstract class ConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificValueField :
        IConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificValueField
    {
        private readonly IConcurrentCustomFamilyDescriptionDataProvider _familyDescriptionDataProvider;
        /// <summary>
        /// Passed through to the operation, which uses it to interpret the value being set.
        /// </summary>
        private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;

        /// <summary>
        /// The field id comes from the subclass, not from the container. All three arguments are
        /// null-checked before they are stored.
        /// </summary>
        protected ConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificValueField(
            IConcurrentCustomFamilyDescriptionDataProvider familyDescriptionDataProvider,
            IConcurrentTypeDefinitionSchema typeDefinitionSchema,
            DataValueFieldId fieldId)
        {
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
            Guard.ThrowIf.Argument.IsNull(familyDescriptionDataProvider, nameof(familyDescriptionDataProvider));
            _familyDescriptionDataProvider = familyDescriptionDataProvider;
            _typeDefinitionSchema = typeDefinitionSchema;
            FieldId = fieldId;
        }

        /// <summary>
        /// Identifies the value field this instance serves. It is what separates one subclass from
        /// another.
        /// </summary>
        public DataValueFieldId FieldId { get; }

        public SetValueOperationData GetData(SetValueOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
            // The family description is looked up by the model id of the object being written.
            var objectData = _familyDescriptionDataProvider.GetData(operation.ObjectId.ModelId, readAccess.RepositoryAccess);
            // The operation itself builds the SetValueOperationData from the loaded family and the
            // schema. This class only supplies those two inputs.
            return operation.GetData(objectData, _typeDefinitionSchema);
        }
    }
}
