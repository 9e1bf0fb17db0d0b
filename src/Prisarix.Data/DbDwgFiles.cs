namespace Prisarix.Data
{
    /// <summary>
    /// Строка перечня схем DWG записи: имя файла схемы.
    /// </summary>
    public sealed class DbDwgFiles
    {
        /// <summary>
        /// Имя файла схемы
        /// </summary>
        public string FileName { get; set; } = string.Empty;

        /// <inheritdoc />
        public override string ToString() => this.FileName;
    }
}
