namespace Prisarix.Data
{
    /// <summary>
    /// Запись базы о комплектующем без графики на чертеже (например, аккумуляторе): масса задаётся текстом.
    /// </summary>
    public abstract class DbAcadDbData : DbObject
    {
        /// <summary>
        /// Масса, как её записал производитель
        /// </summary>
        public virtual string Mass { get; set; } = string.Empty;
    }
}
