/*
 * Lists the object kinds as an enum whose every member carries three attributes: a fixed number
 * for DataEnumConstantName, a resource key for its localized name, and a DefaultDiscipline value
 * that links it to the Discipline enum. DefaultDisciplineAttribute stores that link and Discipline
 * supplies its values. Only Other maps to Discipline.Other; every other member maps to
 * Architectural.
 */
namespace Eldeza.ObjectsClassification;

using Eldeza.DataEnum;
using Eldeza.Localization;

/// <summary>
/// Классификация объектов.
/// </summary>
[DataEnum("{22054581-4221-42ce-93FF-9E7B835284FA}", true)]
[LocalizeEnum(typeof(Resources.Strings), nameof(Resources.Strings.Classification))]
public enum Classification
{
    #region Other

    /// <summary>
    /// No member sets an explicit value, so each member's value is its position in the list. The
    /// number given to DataEnumConstantName equals that value for every member, with Other being 0.
    /// Inserting or reordering members shifts the implicit values while the attribute numbers stay
    /// where they are.
    /// </summary>
    [DataEnumConstantName(0)]
    [LocalizeEnumMember(nameof(Resources.Strings.Other))]
    [DefaultDiscipline(Discipline.Other)]
    Other,

    #endregion

    #region Architectural

    /// <summary>
    /// The resource key comes from nameof on a Strings property, so a key with no matching property
    /// fails to compile. At runtime that property throws NullReferenceException if the resource
    /// manager returns null for it.
    /// </summary>
    [DataEnumConstantName(1)]
    [LocalizeEnumMember(nameof(Resources.Strings.Door))]
    [DefaultDiscipline(Discipline.Architectural)]
    Door,

    [DataEnumConstantName(2)]
    [LocalizeEnumMember(nameof(Resources.Strings.Furnishing))]
    [DefaultDiscipline(Discipline.Architectural)]
    Furnishing,

    [DataEnumConstantName(3)]
    [LocalizeEnumMember(nameof(Resources.Strings.Beam))]
    [DefaultDiscipline(Discipline.Architectural)]
    Beam,

    [DataEnumConstantName(4)]
    [LocalizeEnumMember(nameof(Resources.Strings.Footing))]
    [DefaultDiscipline(Discipline.Architectural)]
    Footing,

    [DataEnumConstantName(5)]
    [LocalizeEnumMember(nameof(Resources.Strings.Roof))]
    [DefaultDiscipline(Discipline.Architectural)]
    Roof,

    [DataEnumConstantName(6)]
    [LocalizeEnumMember(nameof(Resources.Strings.Slab))]
    [DefaultDiscipline(Discipline.Architectural)]
    Slab,

    [DataEnumConstantName(7)]
    [LocalizeEnumMember(nameof(Resources.Strings.StairFlight))]
    [DefaultDiscipline(Discipline.Architectural)]
    StairFlight,

    [DataEnumConstantName(8)]
    [LocalizeEnumMember(nameof(Resources.Strings.Wall))]
    [DefaultDiscipline(Discipline.Architectural)]
    Wall,

    [DataEnumConstantName(9)]
    [LocalizeEnumMember(nameof(Resources.Strings.Window))]
    [DefaultDiscipline(Discipline.Architectural)]
    Window,

    [DataEnumConstantName(10)]
    [LocalizeEnumMember(nameof(Resources.Strings.Building))]
    [DefaultDiscipline(Discipline.Architectural)]
    Building,

    [DataEnumConstantName(11)]
    [LocalizeEnumMember(nameof(Resources.Strings.BuildingStorey))]
    [DefaultDiscipline(Discipline.Architectural)]
    BuildingStorey,

    [DataEnumConstantName(12)]
    [LocalizeEnumMember(nameof(Resources.Strings.Stair))]
    [DefaultDiscipline(Discipline.Architectural)]
    Stair,

    [DataEnumConstantName(13)]
    [LocalizeEnumMember(nameof(Resources.Strings.Opening))]
    [DefaultDiscipline(Discipline.Architectural)]
    Opening,

    [DataEnumConstantName(14)]
    [LocalizeEnumMember(nameof(Resources.Strings.Space))]
    [DefaultDiscipline(Discipline.Architectural)]
    Space,

    [DataEnumConstantName(15)]
    [LocalizeEnumMember(nameof(Resources.Strings.Railing))]
    [DefaultDiscipline(Discipline.Architectural)]
    Railing,

    [DataEnumConstantName(16)]
    [LocalizeEnumMember(nameof(Resources.Strings.Column))]
    [DefaultDiscipline(Discipline.Architectural)]
    Column,

    [DataEnumConstantName(17)]
    [LocalizeEnumMember(nameof(Resources.Strings.Site))]
    [DefaultDiscipline(Discipline.Architectural)]
    Site,

    /// <summary>
    /// BuildingElement is the last member, with value 18. A member appended after it takes 19, so
    /// giving it DataEnumConstantName(19) keeps the numbers and values matching.
    /// </summary>
    [DataEnumConstantName(18)]
    [LocalizeEnumMember(nameof(Resources.Strings.BuildingElement))]
    [DefaultDiscipline(Discipline.Architectural)]
    BuildingElement,

    #endregion
}
