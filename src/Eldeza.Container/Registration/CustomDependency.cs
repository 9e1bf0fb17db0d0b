using System;

namespace Eldeza.Container.Registration
{
    /// <summary>
    ///     Экземпляр, передаваемый в конструктор там, где он ждёт параметр типа TDependency
    /// </summary>
    public sealed class CustomDependency<TDependency> : ICustomDependency
    {
        public CustomDependency(TDependency instance)
        {
            Guard.ThrowIf.Argument.IsNull(instance, nameof(instance));
            Instance = instance;
        }

        public Type ImplementedInterface => typeof(TDependency);

        public object Instance { get; }
    }
}
