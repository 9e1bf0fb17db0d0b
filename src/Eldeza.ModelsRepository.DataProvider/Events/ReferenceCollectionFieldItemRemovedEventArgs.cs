/*
 * Event data for a reference removed from a reference collection field; the owner, field and
 * referenced object identifiers are stored by the base class.
 */
namespace Eldeza.ModelsRepository.DataProvider.Events
{
    /// <summary>
    ///     <para>
    ///     Возникает при удалении ссылки из набора ссылок.
    ///     </para>	
    /// </summary>
    public sealed class ReferenceCollectionFieldItemRemovedEventArgs : ReferenceCollectionFieldItemChangedEventArgs
    {

        /// <summary>
        /// Arguments pass unchanged to the base constructor, which checks toFieldId for null before
        /// storing the three identifiers.
        /// </summary>
        public ReferenceCollectionFieldItemRemovedEventArgs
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
