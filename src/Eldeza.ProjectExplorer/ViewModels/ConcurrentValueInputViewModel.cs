namespace Eldeza.ProjectExplorer.ViewModels
{
    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <inheritdoc cref="IConcurrentValueInputViewModel"/>
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    public sealed class ConcurrentValueInputViewModel : IConcurrentValueInputViewModel
    {
        /// <summary>
        /// Значение.
        /// </summary>
        private string _value = string.Empty;

        /// <summary>
        /// Событие, возникающее при изменении значения свойства.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <inheritdoc />
        public string Value
        {
            get
            {
                return _value;
            }

            set
            {
                // Null is rejected so Value is never null; an empty string is the initial and
                // permitted value.
                Guard.ThrowIf.Argument.IsNull(value);

                _value = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Возникает при изменении значения свойства.
        /// </summary>
        /// <param name="propertyName">Имя свойства, значение которого изменилось.</param>
        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
