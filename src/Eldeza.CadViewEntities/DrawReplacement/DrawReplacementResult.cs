/*
 * Three outcomes of a replacement query; NeedReplacement is zero, so default is NeedReplacement.
 */
namespace Eldeza.CadViewEntities.DrawReplacement;

public enum DrawReplacementResult
{
	NeedReplacement,
	NoNeedReplacement,
	NotSet
}
