using System;

namespace Eldeza.ModelsRepository.DataProvider.Events
{

    /// <summary>
    ///     <para>
    ///     Базовый класс для аргументов событий изменения моделей.
    ///     </para>	
    /// </summary>
    public class ModelOperationEventArgs : EventArgs
    {

        /// <summary>
        /// Protected, so only derived event args can be created; the model id is stored without a
        /// check.
        /// </summary>
        protected ModelOperationEventArgs
        (
            ModelId modelId
        )
        {
	        this.ModelId = modelId;
        }

        /// <summary>
        ///	<para>
        ///     Идентификатор модели.
        ///     </para>	
        /// </summary>		
        public ModelId ModelId
        {
		    get;
        }

    }

}
