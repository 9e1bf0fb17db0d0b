namespace Prisarix.Studio.Reflection
{
    /// <summary>
    /// Вид свойства условного графического обозначения.
    /// </summary>
    public enum PropertyType
    {
        /// <summary>Свойство УГО с собственным редактором</summary>
        UgoProperty,
        /// <summary>Стандартное свойство, редактируемое в окне свойств</summary>
        StandartProperty
    }
}
