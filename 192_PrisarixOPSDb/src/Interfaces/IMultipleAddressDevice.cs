namespace Prisarix.OPS.Db.Interfaces
{
    /// <summary>
    /// Устройство, занимающее несколько адресов на линии.
    /// </summary>
    public interface IMultipleAddressDevice
    {
    }
}
