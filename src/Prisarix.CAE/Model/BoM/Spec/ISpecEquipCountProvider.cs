namespace Prisarix.CAE.Model.BoM.Spec
{
    /// <summary>
    /// Запись базы, задающая единицу количества в спецификации.
    /// </summary>
    public interface ISpecEquipCountProvider
    {
        /// <summary>
        /// Единица количества в спецификации
        /// </summary>
        string CountType { get; }
    }
}
