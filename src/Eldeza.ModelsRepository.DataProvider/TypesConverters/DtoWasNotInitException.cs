using System.ComponentModel;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters
{
    /*Detect the problem that object was not initialize with converter*/
    [Serializable]
    public sealed class DtoWasNotInitException : Exception
    {
		/// <summary>
		/// The base constructor runs first, then a null message throws.
		/// </summary>
		public DtoWasNotInitException([Localizable(false)] string message) : base(message) { Guard.ThrowIf.Argument.IsNull(message, nameof(message)); }
    }
}
