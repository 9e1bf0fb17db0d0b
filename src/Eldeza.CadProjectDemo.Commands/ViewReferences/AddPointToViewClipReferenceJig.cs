using Eldeza.CadCommands;
using Eldeza.CadCommands.Common;
using Eldeza.CadPlatform;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Jiging;
using Prisarix.CadInterop.Objects.Primitives;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Scaffolding;

namespace Eldeza.CadProjectDemo.Commands.ViewReferences
{
	/// <summary>
	/// Drives the interactive preview while a point is being added to a clip contour; owns the jig
	/// and must be disposed.
	/// </summary>
	internal sealed class AddPointToViewClipReferenceJig : Disposable
	{
		private readonly ProjectDocumentCommandParameters _parameters;
		private readonly PredefinedDatabaseProvider _databaseProvider;

		private readonly Eldeza.CadPlatform.Jiging.IJig<JigSpaceViewEntity> _jig;
		private readonly AddPointToViewClipReferenceJigRepresentation _jigRepresentation;
		private readonly ITemporaryViewRepresentationMediator<AddPointToViewClipReferenceJigRepresentation> _mediator;

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="environment">
		/// Контекст исполнения команды САПР.
		/// </param>
		/// <param name="parameters">
		/// Параметры выполнения команды <see cref="ProjectDocumentCommandParameters"/>
		/// </param>
		/// <param name="viewRepresentationMediatorFactory">
		/// Фабрика создания объектов-посредников между временными объектами, создаваемыми
		/// при выполнении команды на CAD платформе, и соответствующими объектами,
		/// хранимыми в репозитории модели.
		/// </param>
		/// <param name="clipRepresentation">
		/// Компоновка отсечения чертежа.
		/// </param>
		public AddPointToViewClipReferenceJig(
			CadEnvironment environment,
			ProjectDocumentCommandParameters parameters,
			IConcurrentTemporaryViewRepresentationMediatorFactory viewRepresentationMediatorFactory,
			ViewClipReferenceRepresentation clipRepresentation)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized, nameof(environment));
			Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));
			Guard.ThrowIf.Argument.IsNull(viewRepresentationMediatorFactory, nameof(viewRepresentationMediatorFactory));
			Guard.ThrowIf.Argument.IsNull(clipRepresentation, nameof(clipRepresentation));

			_parameters = parameters;
			// Wraps the document database once so every preview update reuses the same provider.
			_databaseProvider = new PredefinedDatabaseProvider(parameters.Document.Database);
			_jig = environment.JigFactory.Create<JigSpaceViewEntity>();
			_jigRepresentation = new AddPointToViewClipReferenceJigRepresentation(clipRepresentation);
			_mediator = viewRepresentationMediatorFactory.Create(_jigRepresentation);
		}

		/// <summary>
		/// Начинает блокирующий сценарий захвата добавляемой точки, пока пользователь не завершит ввод
		/// данных.
		/// </summary>
		/// <param name="documentCookie">
		/// Объект, однозначно идентифицирующий открытый на данный момент сеанса работы чертеж.
		/// </param>
		/// <param name="point">
		/// Захваченная точка, добавляемая в контур отсечения.
		/// </param>
		public bool TryAcquirePoint(
			CadDocumentCookie documentCookie,
			out Position3D point)
		{
			Guard.ThrowIf.Argument.IsNull(documentCookie, nameof(documentCookie));
			DragResult status = _jig.AcquirePoint(
				documentCookie,
				_parameters.DwgViewDataEntry.GetDwgScaleOrDefault(),
				new DragPrompt(Strings.SpecifyPointToAdd),
				JigCursorType.CrossHair,
				UserInputControls.Accept3dCoordinates | UserInputControls.NullResponseAccepted,
				(entity, cursor, _) => { SetEntityInternal(entity, cursor); },
				out point,
				out _
				);

			// Any status other than Normal, including the accepted empty response, is treated as
			// no point acquired.
			return status.DragStatus == DragStatus.Normal;

			// Runs on every cursor move: the preview entity is set up on first use, then only the
			// cursor position is refreshed.
			void SetEntityInternal(JigSpaceViewEntity entity, Position3D cursor)
			{
				entity.SetupEntityIfNeeded(_databaseProvider, _mediator);
				_jigRepresentation.Cursor = cursor;
			}
		}

		/// <inheritdoc />
		protected override void FreeManagedResources() => _jig.Dispose();
	}

	/// <summary>
	/// Представление компоновки отсечения чертежа при выполнении команды
	/// <see cref="AddPointToViewClipReferenceCadCommand"/>.
	/// </summary>
	internal sealed class AddPointToViewClipReferenceJigRepresentation : ITemporaryViewRepresentation
	{
		private readonly ViewClipReferenceRepresentation _clipRepresentation;

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="clipRepresentation">
		/// Компоновка отсечения чертежа.
		/// </param>
		public AddPointToViewClipReferenceJigRepresentation(ViewClipReferenceRepresentation clipRepresentation)
		{
			Guard.ThrowIf.Argument.IsNull(clipRepresentation, nameof(clipRepresentation));

			_clipRepresentation = clipRepresentation;
		}

		/// <inheritdoc />
		public IDataCacheEntry<ISpaceDwgViewData> DwgViewDataEntry => _clipRepresentation.DwgViewDataEntry;

		/// <summary>
		/// Координаты курсора мыши в МСК.
		/// </summary>
		public Position3D? Cursor { get; set; }

		/// <summary>
		/// Draws the reference with the cursor inserted into its contour at the nearest edge, as the
		/// add-point command will insert it; without a cursor the contour is drawn as it is.
		/// </summary>
		public void SubWorldDraw(IGiWorldDraw worldDraw, EntityController entityController)
		{
			Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));

			// A reference not yet built from its data has no contour to preview.
			if (_clipRepresentation.Slice is not { } slice)
			{
				return;
			}

			var contour = slice.BaseContour;
			// The cursor is in world coordinates and the contour in the reference's own, as the
			// command handler turns the picked point.
			if (Cursor is { } cursor && !contour.IsEmpty)
			{
				contour = ClipContourVertexEdit.InsertAtNearestEdge(contour, slice.Transformation.Inverse().Transform(cursor));
			}

			_clipRepresentation.DrawEditPreview(worldDraw, entityController, contour);
		}
	}
}
