/*
 * Event data for a reference added to a reference collection field; the owner, field and
 * referenced object identifiers are stored by the base class.
 */
namespace Eldeza.ModelsRepository.DataProvider.Events
{
    /// <summary>
    ///     <para>
    ///     Возникает при добавлении ссылки в набор ссылок.
    ///     </para>	
    /// </summary>
    public sealed class ReferenceCollectionFieldItemAddedEventArgs : ReferenceCollectionFieldItemChangedEventArgs
    {

        /// <summary>
        /// Arguments pass unchanged to the base constructor, which validates toFieldId before
        /// anything is stored.
        /// </summary>
        public ReferenceCollectionFieldItemAddedEventArgs
        (
            InstanceId toObjectId,
            DataReferenceCollectionFieldId toFieldId,
            InstanceId referencedObjectId
        ):base(toObjectId, toFieldId, referencedObjectId)
        {
            Guard.ThrowIf.Argument.IsNull(toFieldId, nameof(toFieldId));
        }

    }

}
