namespace Eldeza.ModelsRepository.BasicData.Constructions
{
    /// <summary>
    /// Вид конструкции в конструктивном дереве и выборке видимых конструкций.
    /// </summary>
    public enum ConstructionKind
    {
        /// <summary>
        /// Произвольная конструкция.
        /// </summary>
        Custom,

        /// <summary>
        /// Конструкция уровня.
        /// </summary>
        Level,

        /// <summary>
        /// Конструкция здания.
        /// </summary>
        Building,

        /// <summary>
        /// Building section construction.
        /// </summary>
        BuildingSection,
    }
}
