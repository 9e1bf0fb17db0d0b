namespace Prisarix.OPS.Db.Interfaces
{
    /// <summary>
    /// Адресное устройство линии.
    /// </summary>
    public interface IAddressDevice
    {
    }
}
