namespace Eldeza.ModelsRepository.DataProvider.Events
{

    /// <summary>
    ///     <para>
    ///     Возникает при добавлении модели в репозиторий.
    ///     </para>	
    /// </summary>
    public sealed class ModelAddedEventArgs : ModelOperationEventArgs
    {

        /// <summary>
        /// Carries only the model id; it adds no data of its own to the base class.
        /// </summary>
        public ModelAddedEventArgs
        (
            ModelId modelId
        ):base(modelId)
        {
        }

    }

}
