/*
 * Declares the text style records a table template keeps. Each record ties back to the template
 * root through TemplateId and describes one style by name. The description covers its font files
 * or TrueType font with charset, pitch and family, and its height, weight, slant, obliquing angle
 * and width scale. Every value is a read-only family property of this one family.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.Tables;

/// <summary>
/// A named text style of a table template, as the drawing's text styles hold it.
/// </summary>
[PredefinedFamily("F736B13A-9A7B-434E-80B3-D3D6B9F0CA63", "TableTemplateTextStyle")]
[FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
public interface ITableTemplateTextStyle : IMultipleFamilyFacade
{
    /// <summary>
    /// Typed as FamilyId but serialized as InstanceId: the template root this part belongs to.
    /// </summary>
    [FamilyProperty("TemplateId", "TableTemplate", "TableTemplateTextStyle")]
    [PropertySerializedType(typeof(InstanceId))]
    FamilyId TemplateId { get; }

    /// <summary>
    /// Declared non-nullable, unlike a cell's Text, so a style always carries a name string.
    /// </summary>
    [FamilyProperty("StyleName", "StyleName", "TableTemplateTextStyle")]
    string StyleName { get; }

    /// <summary>
    /// A plain string; nothing here checks the name or that the file exists, and the same holds for
    /// BigFontFileName.
    /// </summary>
    [FamilyProperty("FontFileName", "FontFileName", "TableTemplateTextStyle")]
    string FontFileName { get; }

    [FamilyProperty("Height", "Height", "TableTemplateTextStyle")]
    Distance Height { get; }

    [FamilyProperty("Bold", "Bold", "TableTemplateTextStyle")]
    bool Bold { get; }

    [FamilyProperty("Italic", "Italic", "TableTemplateTextStyle")]
    bool Italic { get; }

    [FamilyProperty("TrueTypeFontName", "TrueTypeFontName", "TableTemplateTextStyle")]
    string TrueTypeFontName { get; }

    /// <summary>
    /// Kept as a raw int rather than an enum, so any value passes through this facade unchanged.
    /// </summary>
    [FamilyProperty("Charset", "Charset", "TableTemplateTextStyle")]
    int Charset { get; }

    [FamilyProperty("FontPitch", "FontPitch", "TableTemplateTextStyle")]
    TableFontPitch FontPitch { get; }

    [FamilyProperty("FontFamily", "FontFamily", "TableTemplateTextStyle")]
    TableFontFamily FontFamily { get; }

    /// <summary>
    /// Typed as an Angle, so its unit travels with the value rather than being assumed in degrees
    /// or radians.
    /// </summary>
    [FamilyProperty("ObliquingAngle", "ObliquingAngle", "TableTemplateTextStyle")]
    Angle ObliquingAngle { get; }

    [FamilyProperty("BigFontFileName", "BigFontFileName", "TableTemplateTextStyle")]
    string BigFontFileName { get; }

    [FamilyProperty("XScale", "XScale", "TableTemplateTextStyle")]
    PositiveScalar XScale { get; }
}
