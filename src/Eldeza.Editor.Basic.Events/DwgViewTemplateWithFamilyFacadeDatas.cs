/*
 * Pairs a DWG view design template with family facade data keyed by facade id, as one command
 * result.
 */
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Editor.Basic.Events;

public sealed record DwgViewTemplateWithFamilyFacadeDatas(ViewDesignTemplate Template, ConstantDictionary<FamilyFacadeId, IFamilyFacadeData> FamilyFacadeDatas);
