/*
 * Loads water-supply and sewer pipe kinds from the user's data folder and maps material and
 * inner-cover pairs to those kinds. It can also recover type, material and cover from an old sort
 * name. Initialize creates the lists and registers the data loaders, and Activate sets FolderName.
 * Load then reads the converter from that folder, runs each loader and files every result into a
 * list and into the converter. The public getters call Load themselves on first use, so the order
 * is Initialize, then Activate, then any getter or Load.
 */
namespace Prisarix.PipingDB.CalcData;

using System;
using System.Collections.Generic;
using Prisarix.Studio.Reflection.ItemSerializer;
using Prisarix.Utils;
using Prisarix.WS.Model;
using OS;

/// <summary>
/// Сервис управления использованием сортамента труб.
/// </summary>
[Component]
public sealed class WsPipeKindService : CwComponent, IWsPipeKindService
{
    /// <summary>
    /// Значения по умолчанию.
    /// </summary>
    public static SewerPipeKind DefaultSewerPipeKind => WsPipeKindServiceData.SwSteel.Data;

    /// <summary>
    /// Значения по умолчанию.
    /// </summary>
    public static WSPipeKind DefaultWsPipeKind => WsPipeKindServiceData.WsUnknown.Data;

    /// <summary>
    /// Признак загрузки данных.
    /// </summary>
    private bool _isLoaded;

    /// <summary>
    /// COnstructor.
    /// </summary>
    /// <param name="appUserDataPath">Пути к данным локального пользователя.</param>
    public WsPipeKindService(IApplicationUserDataPath appUserDataPath)
    {
        // The null check runs at construction, so the later use of the path in Activate can rely
        // on it being set.
        Guard.ThrowIf.Argument.IsNull(appUserDataPath);
        _appUserDataPath = appUserDataPath;
    }

    /// <summary>
    /// Данные загрузчиков.
    /// </summary>
    private readonly List<WsPipeKindServiceData.IDataFileLoader> _pipeData = new();

    /// <summary>
    /// Пути к данным локального пользователя.
    /// </summary>
    private readonly IApplicationUserDataPath _appUserDataPath;

    /// <inheritdoc />
    public override void Initialize()
    {
        // Fresh lists are created here, and Load clears and refills them on every call.
        WsPipeKinds = new List<WSPipeKind>();
        SewerPipeKinds = new List<SewerPipeKind>();

        // The order of this list sets the order of WsPipeKinds and SewerPipeKinds after Load. It
        // also decides which loader is matched first in GetPipeTypeParamsByOldSort. Twelve
        // water-supply loaders are added first, then six sewer loaders.
        _pipeData.Add(WsPipeKindServiceData.WsAsbestos);
        _pipeData.Add(WsPipeKindServiceData.WsIronConcreteVibroHydroPressed);
        _pipeData.Add(WsPipeKindServiceData.WsIronConcreteCentrofuge);
        _pipeData.Add(WsPipeKindServiceData.WsUnknown);
        _pipeData.Add(WsPipeKindServiceData.WsOldSteelOrCastIronWithoutInner);
        _pipeData.Add(WsPipeKindServiceData.WsNewSteelWithout);
        _pipeData.Add(WsPipeKindServiceData.WsNewCastIronWithout);
        _pipeData.Add(WsPipeKindServiceData.WsPlastic);
        _pipeData.Add(WsPipeKindServiceData.WsSteelOrCastIronInnerPlastic);
        _pipeData.Add(WsPipeKindServiceData.WsSteelOrCastIronInnerConcreteSandCentrefuge);
        _pipeData.Add(WsPipeKindServiceData.WsSteelOrCastIronInnerConcreteSandSpray);
        _pipeData.Add(WsPipeKindServiceData.WsGlass);
        _pipeData.Add(WsPipeKindServiceData.SwAsbestos);
        _pipeData.Add(WsPipeKindServiceData.SwIronConcrete);
        _pipeData.Add(WsPipeKindServiceData.SwCeramic);
        _pipeData.Add(WsPipeKindServiceData.SwPolymer);
        _pipeData.Add(WsPipeKindServiceData.SwSteel);
        _pipeData.Add(WsPipeKindServiceData.SwCastIron);
    }

    /// <inheritdoc />
    public override void Activate() => FolderName = PathCombiner.Combine(_appUserDataPath.UserDataPath, "CalcData", "Pipes");

    /// <inheritdoc />
    public WsPipeKindConverter Converter { get; set; } = null!;

    /// <inheritdoc />
    public List<WSPipeKind> WsPipeKinds { get; set; } = null!;

    /// <inheritdoc />
    public List<SewerPipeKind> SewerPipeKinds { get; set; } = null!;

    /// <inheritdoc />
    public string FolderName { get; set; } = null!;

    /// <inheritdoc />
    public void Load()
    {
        // FolderName is only set by Activate, so Load before Activate has no folder to combine.
        // The cast uses as, so a file that does not deserialize to a WsPipeKindConverter leaves
        // Converter null.
        Converter = Serializer.Load(PathCombiner.Combine(FolderName, "DefaultConverter.xml")) as WsPipeKindConverter;
        // The default dictionaries are filled before the loop below, so the SetWsPipeKind and
        // SetSwPipeKind calls work on dictionaries that already exist.
        Converter!.FillDefaultPipeKindDics();

        WsPipeKinds.Clear();
        SewerPipeKinds.Clear();
        foreach (WsPipeKindServiceData.IDataFileLoader pipeData in _pipeData)
        {
            // Each loader reads its own data from the folder and returns an untyped object. The
            // object's runtime type decides which list and which converter setter receive it, and
            // an object of neither type is dropped.
            object pipekind = pipeData.Load(FolderName);
            if (pipekind is WSPipeKind pipe)
            {
                WsPipeKinds.Add(pipe);
                Converter.SetWsPipeKind(pipe);
            }

            if (pipekind is SewerPipeKind sewer)
            {
                SewerPipeKinds.Add(sewer);
                Converter.SetSwPipeKind(sewer);
            }
        }

        // The flag is set only after every loader has finished. If any loader throws, it stays
        // false and the next getter call runs Load again from the start.
        _isLoaded = true;
    }

    /// <summary>
    /// Получение новой трубы ВС по имени сортамента.
    /// </summary>
    /// <param name="name">Имя.</param>
    /// <returns>Сортамент или null.</returns>
    private WSPipeKind? GetDefaultPipeKind(string? name)
    {
        // A null or empty name gives the default water-supply kind, WsUnknown, instead of a
        // lookup. GetPipeTypeParamsByOldSort therefore never tries the sewer dictionary for an
        // empty sort.
        if (string.IsNullOrEmpty(name)) return DefaultWsPipeKind;
        // A name missing from the converter's water-supply dictionary gives null, which the caller
        // takes as "try sewer next".
        return Converter.WsDictionary.TryGetValue(name, out WSPipeKindDefault value) ? value.PipeKind : null;
    }

    /// <summary>
    /// Получение новой трубы канализации по имени сортамента.
    /// </summary>
    /// <param name="name">Имя.</param>
    /// <returns>Сортамент или null.</returns>
    private SewerPipeKind? GetDefaultSewerPipeKind(string? name)
    {
        // The sewer counterpart of the lookup above: an empty name gives SwSteel's data, and an
        // unknown name gives null.
        if (string.IsNullOrEmpty(name)) return DefaultSewerPipeKind;
        return Converter.SwDictionary.TryGetValue(name, out SewerPipeKindDefault value) ? value.PipeKind : null;
    }

    /// <inheritdoc />
    public WSPipeKind GetWsPipeKind(WsPipeMaterial material, WsPipeInnerCover innerCover)
    {
        // Load runs lazily here, so callers need not call it first. After it succeeds once, it is
        // not repeated.
        if (!_isLoaded)
        {
            Load();
        }

        // Steel and cast iron are resolved by inner cover. Every other material maps to one kind
        // whatever the cover is.
        switch (material)
        {
            case WsPipeMaterial.Steel:
            {
                switch (innerCover)
                {
                    // An uncovered pipe and a bitumen-covered pipe both map to the
                    // old-steel-or-cast-iron kind without inner cover. Plastic and polymer covers
                    // likewise share one kind.
                    case WsPipeInnerCover.WithoutCover:
                    {
                        return WsPipeKindServiceData.WsOldSteelOrCastIronWithoutInner.Data;
                    }
                    case WsPipeInnerCover.BitumenCover:
                    {
                        return WsPipeKindServiceData.WsOldSteelOrCastIronWithoutInner.Data;
                    }
                    case WsPipeInnerCover.PlasticCover:
                    {
                        return WsPipeKindServiceData.WsSteelOrCastIronInnerPlastic.Data;
                    }
                    case WsPipeInnerCover.PolymerCover:
                    {
                        return WsPipeKindServiceData.WsSteelOrCastIronInnerPlastic.Data;
                    }
                    case WsPipeInnerCover.ConcreteSandSprayCover:
                    {
                        return WsPipeKindServiceData.WsSteelOrCastIronInnerConcreteSandSpray.Data;
                    }
                    case WsPipeInnerCover.ConcreteSandCentrifugeCover:
                    {
                        return WsPipeKindServiceData.WsSteelOrCastIronInnerConcreteSandCentrefuge.Data;
                    }
                    // Only the two "new" cover values give the new-steel kind.
                    case WsPipeInnerCover.NewWithoutCover:
                    case WsPipeInnerCover.NewBitumCover:
                    {
                        return WsPipeKindServiceData.WsNewSteelWithout.Data;
                    }
                    // For steel, a cover value not listed above throws. The cast-iron branch below
                    // returns a kind for such a value instead.
                    default:
                    {
                        throw new ArgumentOutOfRangeException(nameof(innerCover), innerCover, null);
                    }
                }
            }
            case WsPipeMaterial.CastIron:
            {
                switch (innerCover)
                {
                    case WsPipeInnerCover.WithoutCover:
                    {
                        return WsPipeKindServiceData.WsOldSteelOrCastIronWithoutInner.Data;
                    }
                    case WsPipeInnerCover.BitumenCover:
                    {
                        return WsPipeKindServiceData.WsOldSteelOrCastIronWithoutInner.Data;
                    }
                    case WsPipeInnerCover.PlasticCover:
                    {
                        return WsPipeKindServiceData.WsSteelOrCastIronInnerPlastic.Data;
                    }
                    case WsPipeInnerCover.PolymerCover:
                    {
                        return WsPipeKindServiceData.WsSteelOrCastIronInnerPlastic.Data;
                    }
                    case WsPipeInnerCover.ConcreteSandSprayCover:
                    {
                        return WsPipeKindServiceData.WsSteelOrCastIronInnerConcreteSandSpray.Data;
                    }
                    case WsPipeInnerCover.ConcreteSandCentrifugeCover:
                    {
                        return WsPipeKindServiceData.WsSteelOrCastIronInnerConcreteSandCentrefuge.Data;
                    }
                    // For cast iron, the two "new" covers give the new-cast-iron kind.
                    case WsPipeInnerCover.NewWithoutCover:
                    case WsPipeInnerCover.NewBitumCover:
                    {
                        return WsPipeKindServiceData.WsNewCastIronWithout.Data;
                    }
                    // For cast iron, an unlisted cover falls back to the new-cast-iron kind rather
                    // than throwing.
                    default:
                    {
                        return WsPipeKindServiceData.WsNewCastIronWithout.Data;
                    }
                }
            }

            // Plastic, metal-plastic and polymer all share the single plastic water-supply kind.
            case WsPipeMaterial.Plastic:
            {
                return WsPipeKindServiceData.WsPlastic.Data;
            }
            case WsPipeMaterial.MetalPlastic:
            {
                return WsPipeKindServiceData.WsPlastic.Data;
            }
            case WsPipeMaterial.Polymer:
            {
                return WsPipeKindServiceData.WsPlastic.Data;
            }
            // Ceramic has no water-supply kind of its own and gets WsUnknown, the same result as
            // the default branch.
            case WsPipeMaterial.Ceramic:
            {
                return WsPipeKindServiceData.WsUnknown.Data;
            }
            case WsPipeMaterial.ConcreteVibroHydroPressed:
            {
                return WsPipeKindServiceData.WsIronConcreteVibroHydroPressed.Data;
            }
            case WsPipeMaterial.ConcreteCentrofuge:
            {
                return WsPipeKindServiceData.WsIronConcreteCentrofuge.Data;
            }
            case WsPipeMaterial.Asbestos:
            {
                return WsPipeKindServiceData.WsAsbestos.Data;
            }
            case WsPipeMaterial.Glass:
            {
                return WsPipeKindServiceData.WsGlass.Data;
            }
            // Materials with no case above, such as Cooper, Brass or Titanium, fall here and get
            // WsUnknown.
            default:
            {
                return WsPipeKindServiceData.WsUnknown.Data;
            }
        }
    }

    /// <inheritdoc />
    public SewerPipeKind GetSwPipeKind(WsPipeMaterial material)
    {
        if (!_isLoaded)
        {
            Load();
        }

        // Sewer kinds ignore inner cover. Plastic, metal-plastic and polymer map to SwPolymer,
        // both concrete materials map to SwIronConcrete, glass maps to SwCeramic, and any unlisted
        // material maps to SwSteel.
        switch (material)
        {
            case WsPipeMaterial.Steel:
            {
                return WsPipeKindServiceData.SwSteel.Data;
            }
            case WsPipeMaterial.CastIron:
            {
                return WsPipeKindServiceData.SwCastIron.Data;
            }
            case WsPipeMaterial.Plastic:
            {
                return WsPipeKindServiceData.SwPolymer.Data;
            }
            case WsPipeMaterial.MetalPlastic:
            {
                return WsPipeKindServiceData.SwPolymer.Data;
            }
            case WsPipeMaterial.Polymer:
            {
                return WsPipeKindServiceData.SwPolymer.Data;
            }
            case WsPipeMaterial.Ceramic:
            {
                return WsPipeKindServiceData.SwCeramic.Data;
            }
            case WsPipeMaterial.ConcreteVibroHydroPressed:
            {
                return WsPipeKindServiceData.SwIronConcrete.Data;
            }
            case WsPipeMaterial.ConcreteCentrofuge:
            {
                return WsPipeKindServiceData.SwIronConcrete.Data;
            }
            case WsPipeMaterial.Asbestos:
            {
                return WsPipeKindServiceData.SwAsbestos.Data;
            }
            case WsPipeMaterial.Glass:
            {
                return WsPipeKindServiceData.SwCeramic.Data;
            }
            default:
            {
                return WsPipeKindServiceData.SwSteel.Data;
            }
        }
    }

    /// <inheritdoc />
    public void GetPipeTypeParamsByOldSort(string oldSort, out WsPipeType pipeType, out WsPipeMaterial pipeMaterial, out WsPipeInnerCover pipeInnerCover)
    {
        if (!_isLoaded)
        {
            Load();
        }

        // These out values are the answer whenever the sort name matches neither dictionary.
        pipeType = WsPipeType.WaterSupply;
        pipeMaterial = WsPipeMaterial.Steel;
        pipeInnerCover = WsPipeInnerCover.WithoutCover;
        // The water-supply dictionary is tried first. Only when it gives null is the sewer
        // dictionary tried and the type switched to Sewer.
        object? kind = GetDefaultPipeKind(oldSort);
        if (kind == null)
        {
            kind = GetDefaultSewerPipeKind(oldSort);
            if (kind == null)
            {
                // An unknown sort leaves all three outputs at their defaults: WaterSupply, Steel,
                // WithoutCover.
                return;
            }

            pipeType = WsPipeType.Sewer;
        }

        // The resolved kind is compared by reference with each loader's data, in registration
        // order. The first loader that holds the same instance supplies material and cover. If
        // none matches, material and cover keep their defaults while the type may already be
        // Sewer.
        foreach (WsPipeKindServiceData.IDataFileLoader pipeData in _pipeData)
        {
            if (pipeData.GetData() == kind)
            {
                pipeMaterial = pipeData.Material;
                pipeInnerCover = pipeData.InnerCover;
                return;
            }
        }
    }
}
