namespace Eldeza.ModelsRepository.DataProvider.Events
{

    /// <summary>
    ///     <para>
    ///     Возникает при исключении модели из репозитория.
    ///     </para>	
    /// </summary>
    public sealed class ModelRemovedEventArgs : ModelOperationEventArgs
    {

        /// <summary>
        /// Carries only the model id; it adds no data of its own to the base class.
        /// </summary>
        public ModelRemovedEventArgs
        (
            ModelId modelId
        ):base(modelId)
        {
        }

    }

}
