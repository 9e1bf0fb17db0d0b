/*
 * Holds stateless link rules: whether a device link matches a link by type and type id, how many
 * addresses a link offers and a device takes, the highest allowed address, and how addresses are
 * picked around a forbidden set. AddressRange builds on ClosestAllowed.
 */
using Guard;
namespace Prisarix.OPS.Db.DbTables.DbOpsLinks;

public static class OpsLinkRules
{
    public const int NoType = -1;

    public static bool Takes(
        OpsLinkTypeEnum linkType,
        int typeId,
        OpsLinkTypeEnum deviceLinkType,
        int deviceTypeId)
    {
        // The link types must match. Type ids are compared only when both are set and the link is
        // not a PORT. So BUS with ids 5 and 7 fails, PORT with 5 and 7 passes, and NoType on
        // either side passes.
        return deviceLinkType == linkType
            && (typeId == NoType
                || deviceTypeId == NoType
                || linkType == OpsLinkTypeEnum.PORT
                || deviceTypeId == typeId);
    }

    /// <summary>
    /// Адреса считаются только для типов адресации Линия и Адрес.
    /// </summary>
    public static bool CountsAddresses(this OpsAddressTypeEnum addressType)
    {
        return addressType is OpsAddressTypeEnum.LINE or OpsAddressTypeEnum.ADDRESS;
    }

    public static int AddressCapacity(
        int addressCount,
        double reservePercent,
        int forbiddenCount)
    {
        // The reserve is the floored percentage, and the larger of the reserve and forbiddenCount
        // is subtracted. For example, 100 addresses at 10 percent with 3 forbidden give 90, and
        // with 15 forbidden give 85.
        int reserve = (int)Math.Floor(addressCount * reservePercent / 100.0);
        return addressCount - Math.Max(reserve, forbiddenCount);
    }

    public static int AddressesOf(DbOpsDevice device)
    {
        return device is not IMultipleAddressDevice dual
            ? 1
            : dual.UsedAddressCount;
    }

    public static int LastAddress(
        OpsLinkTypeEnum linkType,
        OpsAddressTypeEnum addressType,
        bool throughAddressing,
        int addressCount)
    {
        if (linkType == OpsLinkTypeEnum.INTERFACE)
            return int.MaxValue;

        // INTERFACE links, and any addressing other than ADDRESS or a LINE with through
        // addressing, have no upper bound, reported as int.MaxValue.
        if (addressType != OpsAddressTypeEnum.ADDRESS &&
            !(addressType == OpsAddressTypeEnum.LINE && throughAddressing))
            return int.MaxValue;

        return addressCount;
    }

    /// <summary>
    /// Ближайший начиная с requested адрес, которого нет в forbidden.
    /// </summary>
    public static int ClosestAllowed(int requested, ICollection<int> forbidden)
    {
        ThrowIf.Argument.IsNull(forbidden);
        int result = requested;
        // Steps up by one at a time, so 3 with {3, 4} forbidden gives 5.
        while (forbidden.Contains(result))
            result++;

        return result;
    }

    /// <summary>
    /// Заполняет length адресов подряд с start, перепрыгивая через forbidden.
    /// </summary>
    public static ImmutableArray<int> AddressRange(
        int start,
        int length,
        ICollection<int> forbidden)
    {
        ThrowIf.Argument.IsNull(forbidden);
        // A length below 1 still yields one address. The builder capacity equals the loop count,
        // which MoveToImmutable requires. For example, start 1, length 3 and forbidden {2} give 1,
        // 3, 4.
        int count = Math.Max(length, 1);
        var result = ImmutableArray.CreateBuilder<int>(count);
        int next = start;
        for (int index = 0; index < count; index++)
        {
            next = ClosestAllowed(next, forbidden);
            result.Add(next);
            next++;
        }

        return result.MoveToImmutable();
    }

    public static string AddressText(IEnumerable<int> addresses)
    {
        ThrowIf.Argument.IsNull(addresses);
        return RangeStringToIntCollectionConverter.IntCollectionToRangeString(addresses, null);
    }
}
