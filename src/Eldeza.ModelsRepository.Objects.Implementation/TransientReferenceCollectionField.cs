/*
 * Describes a transient reference collection field by its id alone; the constructor rejects a null
 * id, so FieldId is never null.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard.ParameterCheck;

namespace Eldeza.ModelsRepository.Objects.Implementation;

/// <summary>
/// Represents a definition of a transient reference collection field
/// </summary>
public sealed class TransientReferenceCollectionField<TReference, TReadOnlyReference>
    where TReference : class, IReadWriteRepositoryObject
    where TReadOnlyReference : class, IReadOnlyRepositoryObject
{
    /// <summary>
    /// When this is created through RepositoryObjectData.NewTransientReferenceCollectionField, it
    /// is not registered in any of that class's dictionaries.
    /// </summary>
    public TransientReferenceCollectionField(TransientReferenceCollectionFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);

        FieldId = fieldId;
    }

    public TransientReferenceCollectionFieldId FieldId { get; }
}
