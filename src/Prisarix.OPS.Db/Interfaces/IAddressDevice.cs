namespace Prisarix.OPS.Db.Interfaces
{
    /// <summary>
    /// Адресное устройство линии.
    /// </summary>
    public interface IAddressDevice
    {
        /// <summary>
        /// Вид адресации устройства на линии
        /// </summary>
        Enums.OpsAddressAnnunciatorTypeEnum AddressType { get; set; }
    }
}
