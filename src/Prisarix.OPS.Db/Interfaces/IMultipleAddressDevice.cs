namespace Prisarix.OPS.Db.Interfaces
{
    /// <summary>
    /// Устройство, занимающее несколько адресов на линии.
    /// </summary>
    public interface IMultipleAddressDevice
    {
        /// <summary>
        /// Число адресов, которое устройство занимает на линии
        /// </summary>
        int UsedAddressCount { get; }
    }
}
