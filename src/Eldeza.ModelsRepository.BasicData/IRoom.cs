/*
 * Declares the room facade, a single-family facade that is also drawable and marked as auxiliary
 * graphics. It carries a room number, name, height and reference points.
 */
using System.Collections.Generic;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData.Properties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// The family name comes from nameof(Room), so renaming that properties class also changes the
/// registered name.
/// </summary>
[PredefinedFamily("{DEB913B5-C719-490A-848A-DBC71A21542D}", nameof(Room))]
[FacadeComparer(typeof(RoomEqualityComparer))]
public interface IRoom: ISingleFamilyFacade, IDrawable, IAuxiliaryGraphics
{
    /// <summary>
    /// This is nullable, so a room can have no number. Its second argument is the literal
    /// RoomNumber, not a nameof expression.
    /// </summary>
    [FamilyProperty(nameof(Room.Number), "RoomNumber", nameof(Room), PropertyEditMode.Hidden, lockState: LockState.AlwaysUnlockOnEmptyContext)]
    string? Number { get; }

    [FamilyProperty(nameof(Room.Name), "RoomName", nameof(Room), PropertyEditMode.Hidden, lockState: LockState.AlwaysUnlockOnEmptyContext)]
    string? Name { get; }

    /// <summary>
    /// All room properties are per-instance values, open to each instance (unlocked at the empty context).
    /// </summary>
    [FamilyProperty(nameof(Room.Height), nameof(Room.Height), nameof(Room), PropertyEditMode.Hidden, lockState: LockState.AlwaysUnlockOnEmptyContext)]
    Length Height { get; }

    /// <summary>
    /// This is the only visible room property. It is a read-only list of 3D positions.
    /// </summary>
    [FamilyProperty(nameof(Room.ReferencePoints), nameof(Room.ReferencePoints), nameof(Room), PropertyEditMode.Visible, lockState: LockState.AlwaysUnlockOnEmptyContext)]
    IReadOnlyList<Position3D> ReferencePoints { get; }
}
