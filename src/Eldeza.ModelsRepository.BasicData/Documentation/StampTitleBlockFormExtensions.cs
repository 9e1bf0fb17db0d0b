using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// Расширения для формы основной надписи.
/// </summary>
public static class StampTitleBlockFormExtensions
{
    private static ConstantDictionary<StampTitleBlockForm, StampRole> CreateRolesByForm()
    {
        var builder = ConstantDictionary.CreateBuilder<StampTitleBlockForm, StampRole>(0);

        // Every form must carry StampFormRoleAttribute. A missing attribute throws here, during
        // type initialization.
        foreach (var (form, attribute) in EnumUtils.GetValuesWithAttributeOrThrow<
            StampTitleBlockForm,
            StampFormRoleAttribute>())
        {
            builder.Add(form, attribute.Role);
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Lookups go through this map, built once from the enum attributes, so a form's role is
    /// changed by editing its attribute.
    /// </summary>
    private static readonly ConstantDictionary<StampTitleBlockForm, StampRole> RolesByForm = CreateRolesByForm();

    /// <summary>
    /// The role of the stamp with this title block form.
    /// </summary>
    public static StampRole GetRole(this StampTitleBlockForm form) => RolesByForm[form];
}
