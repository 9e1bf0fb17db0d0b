using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Marks a member left for code review, with the reviewer's remark.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
public sealed class CodeReviewAttribute : Attribute
{
    public CodeReviewAttribute(string remark)
    {
        Guard.ThrowIf.Argument.IsNull(remark, nameof(remark));

        Remark = remark;
    }

    /// <summary>
    /// The reviewer's remark.
    /// </summary>
    public string Remark { get; }
}
