using Eldeza.MeshDecimation;

namespace Eldeza.CadViewEntities.GraphicDetailLevels
{
    /// <summary>
    /// Writable side of the viewport information collection. Only keys added through EnsureContains
    /// receive updates, so a viewport must be registered before UpdateInformationIfTracked is
    /// called; Remove drops the key and stops further updates until it is added again.
    /// </summary>
    public interface IConcurrentViewportsInformationCollector<TKey>
        : IConcurrentReadOnlyViewportsInformationCollector<TKey>
    {
        /// <summary>
        ///     Добавляет префикс видового экрана
        ///     в коллекцию, если она его не содержит.
        /// </summary>
        void EnsureContains(TKey key);

        /// <summary>
        ///     Обновляет непустую информацию о прогнозируемой
        ///     отображаемости на видовом экрана. Вызов метода не
        ///     окажет эффекта, если видовой экран не был представлен
        ///     в коллекции с использованием метода
        ///     <see cref="EnsureContains" />.
        /// </summary>
        void UpdateInformationIfTracked(
            TKey key,
            PrecisionRange precision,
            IFrustumCullingResult frustumCullingResult);

        /// <summary>
        ///     Удаляет информацию для видового экрана.
        /// </summary>
        /// <param name="key">Идентификатор видового экрана,
        ///     с которым ассоциирована удаляемая информация.</param>
        void Remove(TKey key);
    }
}
