using System;

namespace Eldeza.ModelsRepository.DataProvider.Events
{

    /// <summary>
    ///     <para>
    ///     Возникает при  изменении состояния репозитория данных: на чекауте или в сохраненном состоянии.
    ///     </para>	
    /// </summary>

    // ReSharper disable once InconsistentNaming
    public sealed class VCSChangedEventArgs : EventArgs
    {

    }

}
