/*
 * Fixed family categories, each named by a localized resource string. FamilyCategory compares
 * names with ordinal ignore-case, so two of these fields count as the same dictionary key if their
 * resource strings differ only in case.
 */
using Eldeza.FamiliesExplorer.Resources;

namespace Eldeza.FamiliesExplorer;

public static class BuildInFamiliesCategories
{
    public static readonly FamilyCategory System = new FamilyCategory(Strings.SystemFamilies);
    public static readonly FamilyCategory User = new FamilyCategory(Strings.UserFamilies);
    public static readonly FamilyCategory CreatedByUser = new FamilyCategory(Strings.CreatedByUserFamilies);
    public static readonly FamilyCategory IFC = new FamilyCategory(Strings.IFCFamilies);
    public static readonly FamilyCategory ParametricGraphic = new FamilyCategory(Strings.ParametricGraphicFamilies);
    public static readonly FamilyCategory Program = new FamilyCategory(Strings.ProgramFamilies);
    public static readonly FamilyCategory NotAppliedInTheProject = new FamilyCategory(Strings.NotAppliedInTheProject);
    public static readonly FamilyCategory AppliedInTheProject = new FamilyCategory(Strings.AppliedInTheProject);
}
