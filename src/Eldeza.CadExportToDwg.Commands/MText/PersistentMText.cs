/*
 * Wraps a DWG MText entity being built for export and exposes its geometry in model units. Reads
 * divide by the DWG scale and writes multiply by it. Most members throw once the object is
 * disposed. TransformBy reads location, normal, direction and height, transforms them together,
 * then writes all four back. On disposal the entity is erased unless SubmitDrawing was called
 * first, and it is closed either way.
 */
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;
using IGiWorldGeometry = Eldeza.CadViewEntities.IGiWorldGeometry;
using IGiGeometry = Eldeza.CadViewEntities.IGiGeometry;
using IGiSubEntityTraits = Eldeza.CadViewEntities.IGiSubEntityTraits;
using GiSubEntityTraitsCookie = Eldeza.CadViewEntities.GiSubEntityTraitsCookie;
using MTextData = Eldeza.CadViewEntities.MTextData;
using GraphicController = Eldeza.CadViewEntities.GraphicController;
using Eldeza.CadExportToDwg.Commands.SubEntityTraits;
using Eldeza.CadExportToDwg.Commands.WorldDraw;
using Eldeza.CadGeometryConverters;
using Eldeza.CadViewEntities;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.MText;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Scaffolding;

namespace Eldeza.CadExportToDwg.Commands.MText;

/// <summary>
/// Объект MText, привязанный к документу DWG, который строится в фоне.
/// </summary>
/// <remarks>
/// Гарантирует, что объект для документа строится безопасно и объект при этом не будет утерян, что приведет к аварийному выходу из приложения.
/// </remarks>
internal sealed class PersistentMText : Disposable, IMText
{
    private readonly PositiveScalar _dwgScale;

    private readonly IDbMText _mText;

    private Position3D Location
    {
        // With scale 1000, a DWG location of (5000, 0, 0) reads back as (5, 0, 0); the setter does
        // the reverse.
        get => _mText.Location.ToPoint(1d / (double)_dwgScale);
        set => _mText.Location = value.ToCadPoint((double)_dwgScale);
    }

    private Vector3 Normal
    {
        // Normal and direction are not scaled, because scaling changes lengths and not directions.
        get => _mText.Normal.ToVector3();
        set => _mText.Normal = value.ToCadVector();
    }

    private Vector3 Direction
    {
        get => _mText.Direction.ToVector3();
        set => _mText.Direction = value.ToCadVector();
    }

    private Distance TextHeight
    {
        // The height goes through meters, so with scale 1000 a DWG height of 2500 reads as 2.5 m.
        get => Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(_mText.TextHeight / (double)_dwgScale));
        set => _mText.TextHeight = ValueObjectsAccess.Meter.ValueInMeter(value.Meter * (double)_dwgScale);
    }

    /// <summary>
    /// Set only by SubmitDrawing and read at disposal to decide whether the entity is kept.
    /// </summary>
    private bool _drawn;

    public PersistentMText(IDbMText mText, PositiveScalar dwgScale)
    {
        Guard.ThrowIf.Argument.IsNull(mText, nameof(mText));
        _mText = mText;
        _dwgScale = dwgScale;
    }

    public Distance ActualWidth()
    {
        ThrowIfDisposed();
        return Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(_mText.ActualWidth / (double)_dwgScale));
    }

    public Distance ActualHeight()
    {
        ThrowIfDisposed();
        return Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(_mText.ActualHeight / (double)_dwgScale));
    }

    public void WorldDraw(Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw worldDraw)
    {
    }

    internal void TransformBy(in TransformationMatrixStruct transformation)
    {
        ThrowIfDisposed();
        // All four values are read before any is written, so the transform sees one consistent
        // state.
        var parameters = new WorldDraw.TextParameters(Location, Normal, Direction, TextHeight);
        var (location, normal, direction, textHeight) =
            GeometryUtils.GetTransformedTextParameters(in parameters, in transformation);
        Location = location;
        Normal = normal;
        Direction = direction;
        TextHeight = textHeight;
    }

    internal void SetTraits(IGiSubEntityTraitsForExport subEntityTraits)
    {
        ThrowIfDisposed();
        Guard.ThrowIf.Argument.IsNull(subEntityTraits, nameof(subEntityTraits));
        _mText.SetTraits(subEntityTraits);
    }

    /// <summary>
    /// This must be called before disposal, or the appended entity is erased from the drawing.
    /// </summary>
    public void SubmitDrawing()
    {
        _drawn = true;
    }

    protected override void FreeUnmanagedResources()
    {
        if( !_drawn )
        {
            // A text that was created but never submitted is removed so it does not stay in the
            // model space.
            _mText.Erase(true);
        }
        _mText.Close();
    }
}
