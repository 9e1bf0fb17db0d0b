/*
 * Immutable value types describe a table template. A section groups its row heights, per-cell text
 * and style overrides, and merged cell regions under one section kind, while column and text-style
 * records stand alongside it. The types only hold data and check nothing, so indexes and region
 * bounds are not validated here. The record structs compare equal when all their members are
 * equal.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.Tables;

/// <summary>
/// Equality of this record compares the three lists through their own Equals, so whether two
/// sections with the same contents are equal depends on ConstantList.
/// </summary>
public sealed record TableTemplateSection(TableSectionKind Kind,
                                          ConstantList<TableTemplateRow> Rows,
                                          ConstantList<TableTemplateCellOverride> CellOverrides,
                                          ConstantList<TableTemplateMergedRegion> MergedRegions);

public readonly record struct TableTemplateRow(Distance Height);

public readonly record struct TableTemplateColumn(Distance Width, Boolean Hidden);

/// <summary>
/// RowIndex and ColumnIndex are plain Int32 values, and nothing here checks them against the
/// section's rows or any column list.
/// </summary>
public readonly record struct TableTemplateCellOverride(Int32 RowIndex,
                                                        Int32 ColumnIndex,
                                                        String? Text,
                                                        DataProvider.TableCellStyleOverride StyleOverride);

/// <summary>
/// Nothing orders the four bounds, so this type accepts a Left greater than Right or a Top greater
/// than Bottom.
/// </summary>
public readonly record struct TableTemplateMergedRegion(Int32 Left, Int32 Top, Int32 Right, Int32 Bottom);

/// <summary>
/// Height and XScale use Distance and PositiveScalar, so any range limits on them come only from
/// those types.
/// </summary>
public readonly record struct TableTemplateTextStyle(String                        StyleName,
                                                     String                        FontFileName,
                                                     Distance                      Height,
                                                     Boolean                       Bold,
                                                     Boolean                       Italic,
                                                     String                        TrueTypeFontName,
                                                     Int32                         Charset,
                                                     DataProvider.TableFontPitch   FontPitch,
                                                     DataProvider.TableFontFamily  FontFamily,
                                                     Angle                         ObliquingAngle,
                                                     String                        BigFontFileName,
                                                     PositiveScalar                XScale);
