using System.ComponentModel;

namespace Eldeza.ModelsRepository.DataProvider.Exceptions
{
    /// <summary>
    /// Данные (или схема типов), записанные другой версией программы, не совместимы с текущей.
    /// </summary>
    [Localizable(false)]
    public abstract class IncompatibleDataException : Exception
    {
        protected IncompatibleDataException(string message)
            : base(message)
        {
        }
    }
}
