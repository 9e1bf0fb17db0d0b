/*
 * Saves and reads the last used room height as a plain double of meters under one user-data key,
 * converting to and from the Length value object.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Infrastructure.Model.UserData;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadRoom.Commands;

internal static class ConcurrentUserDataManagerExtensions
{
    private const string RoomHeight = nameof(RoomHeight);

    public static bool TryGetRoomHeight(
        this IConcurrentUserDataManager userDataManager,
        [MaybeNullWhen(false)] out Length height)
    {
        Guard.ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));

        // The stored double is read as meters and turned into a Length, and the method returns
        // whatever Length.TryCreate reports for that value.
        return Length.TryCreate(
            ValueObjectsAccess.Meter.FromMeter(userDataManager.Get<double>(RoomHeight)),
            out height);
    }

    public static void SetRoomHeight(this IConcurrentUserDataManager userDataManager, Length height)
    {
        Guard.ThrowIf.Argument.IsNull(height, nameof(height));
        Guard.ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));

        // Stored in meters, matching the FromMeter conversion used when reading.
        userDataManager.Set(RoomHeight, ValueObjectsAccess.Meter.ValueInMeter(height.Meter));
    }
}
