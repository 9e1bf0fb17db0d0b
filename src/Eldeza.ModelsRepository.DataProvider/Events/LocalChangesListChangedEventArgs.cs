using System;

namespace Eldeza.ModelsRepository.DataProvider.Events
{

    /// <summary>
    ///     <para>
    ///     Возникает при  изменении списка объектов репозитория, созданных, удаленных и модифицированных, но не сохраненных в репозитории.
    ///     </para>	
    /// </summary>
    public sealed class LocalChangesListChangedEventArgs : EventArgs
    {

    }

}
