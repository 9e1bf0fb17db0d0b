/*
 * Hands out increasing uint numbers, one per Next call, each instance counting on its own from
 * 40001.
 */
namespace Eldeza.CadContextMenu
{
    using Core.Container.Attributes;
    using Core.Container.LifetimeScopes;

    /// <summary>
    /// Генератор сквозного номера команды меню.
    /// </summary>
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class IndexFactory : IIndexFactory
    {
        /// <summary>
        /// Next increments before returning, so the first value is 40001, not 40000.
        /// </summary>
        private uint _commandIndex = 40000;

        /// <inheritdoc />
        public uint Next()
        {
            // The checked context throws OverflowException instead of wrapping to 0 once
            // uint.MaxValue is reached.
            return checked(++_commandIndex);
        }
    }
}
