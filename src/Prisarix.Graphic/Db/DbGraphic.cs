using Prisarix.Data;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.Graphic.Db
{
    /// <summary>
    /// Запись базы с графикой устройства (условным обозначением или 3D-видом).
    /// </summary>
    [DataType(Name = "Graphic", Visible = false)]
    public sealed class DbGraphic : DbObject, IDbGraphic
    {
        /// <summary>
        /// Данные графики
        /// </summary>
        [DataFieldPrimitive(Name = "Data")]
        public byte[] Data { get; set; } = System.Array.Empty<byte>();
    }
}
