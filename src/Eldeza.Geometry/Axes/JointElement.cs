using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Axes;

/// <summary>
/// Соединительный элемент — это некоторая область некоторой геометрии, описанной ProductId, в которой может
/// произойти присоединение этой геометрии к своей стыковочной геометрии с использованием ограничений From и
/// To. При этом geometry переносится в новую позицию одним из следующих способов:
/// 1) трансляцией на дистанцию trunkLength, совпадающей по направлению с Z-осью From-ограничения;
/// 2) вращением вокруг точки в центре From-ограничения (вокруг его M15-оси).
/// Пара значений (trunkLength, angle) определяется (и меняется) библиотекой как первым типом трансформации,
/// так и вторым. Таким образом, библиотека производит выбор такой пары этих значений, чтобы обе трансформации
/// совпадали и в итоге выполнялись обе ограничения From и To:
///     (From.Matrix.Position + From.Matrix.Direction * trunkLength == To.Matrix.Position)
///     Angle(From.Matrix.Direction, To.Matrix.Direction) == angle
/// Транслируемая (первым типом) geometry содержит непереносимые подгеометрии описанные ProductId, которые
/// не меняют своего местоположения.
/// В методы библиотеки Axes соединительный элемент передается разложенным на свои свойства.
/// </summary>
public readonly struct JointElement : IEquatable<JointElement>
{
  /// <summary>
  /// From and To must be initialized. ProductId, Angle and TrunkLength are stored as given.
  /// </summary>
  public JointElement(
    ProductId productId,
    Angle angle,
    TransformationMatrix transformation,
    in ConnectionPointParameters from,
    in ConnectionPointParameters to,
    Distance trunkLength)
  {
    Guard.ThrowIf.Argument.IsNull(transformation);

    Guard.ThrowIf.Argument.IsStructNotInitialized(from.IsInitialized);
    Guard.ThrowIf.Argument.IsStructNotInitialized(to.IsInitialized);

    ProductId = productId;
    Angle = angle;
    Transformation = transformation;

    From = from;
    To = to;

    TrunkLength = trunkLength;
  }

  /// <summary>
  /// Starts from the identity transformation.
  /// </summary>
  public JointElement(
    ProductId productId,
    Angle angle,
    in ConnectionPointParameters from,
    in ConnectionPointParameters to,
    Distance trunkLength) 
    : this(productId, angle, TransformationMatrix.Identity, from, to, trunkLength) 
  { 
    Guard.ThrowIf.Argument.IsStructNotInitialized(from.IsInitialized);
    Guard.ThrowIf.Argument.IsStructNotInitialized(to.IsInitialized);
  }

  public Angle Angle { get; }
  public ConnectionPointParameters From { get; }
  public ConnectionPointParameters To { get; }

  public TransformationMatrix Transformation { get; }
  public Distance TrunkLength { get; }

  public ProductId ProductId { get; }

  /// <summary>
  /// Геометрическая трансформация расчетного соединительного элемента, приводящая его From-ограничение к
  /// своему исходному положению по отношению к переданной матрице (в метод передается актуальное значение).
  /// Получаемый результатом трансформированный соединительный элемент имеет один и тот же его линейный размер
  /// и одинаковые угловые параметры своих ограничений с исходным: угол и вращение.
  /// Применяется в случае перемещения присоединяемой geometry за раз: смонтированное соединение с другой
  /// geometry, соединительный элемент которого вычисляется как перемещение присоединяемой к полной геометрии,
  /// где вращением и трансляцией переносится соединительный элемент, независимо от ее подгеометрий в отдельные
  /// смещения. В этом случае смонтированная со своими подгеометриями ведущая geometry этого соединения и
  /// присоединяемая также с подгеометриями переносятся к новому положению за один раз на значения параметров
  /// этого trunkLength и angle.
  /// </summary>
  /// <param name="transformation">Новое значение матрицы From ограничения.</param>
  /// <returns>Трансформированный соединительный элемент.</returns>
  public JointElement RelocateFromSide(TransformationMatrix transformation)
  {
    Guard.ThrowIf.Argument.IsNull(transformation);

    // m maps the current From frame onto the given one, since m × From.Matrix = transformation.
    // After Transform, From lands on the new matrix and To receives the same m.
    var m = transformation * From.Matrix.Inverse();

    return Transform(m);
  }


  /// <summary>
  /// Трансформирует соединительный элемент.
  /// Перестилает подгеометрию по переданной трансформации и трансформирует позиционные данные элемента.
  /// </summary>
  public JointElement Transform(TransformationMatrix transformation)
  {
    Guard.ThrowIf.Argument.IsNull(transformation);

    // Matrices compose on the left: Transform(a) followed by Transform(b) leaves Transformation =
    // b × a × original. Angle and TrunkLength are copied unchanged.
    return new JointElement(
      ProductId,
      Angle,
      transformation * Transformation,
      From.Transform(transformation),
      To.Transform(transformation),
      TrunkLength);
  }

  /// <summary>
  /// Symmetrical means a straight pass-through: angle π, zero trunk length, and From and To
  /// mirrored.
  /// </summary>
  public bool IsSymmetrical()
  {
    if (!Angle.Equals(Angle.Pi, Angle.Epsilon)
      || !TrunkLength.Equals(Distance.Zero, Distance.Epsilon))
    {
      return false;
    }

    return From.ArePointsMirrored(To);
  }

  public bool CanBeUsedFor<T>(
    ConnectionForJointElement connectionForJointElement,
    T connectionWithFreeTransformation,
    bool canTransverselyIncutSymmetricalJointElement = false)
    where T : IConnectionPoint
  {
    Guard.ThrowIf.Argument.IsNull(connectionForJointElement);
    Guard.ThrowIf.Argument.IsNull(connectionWithFreeTransformation);

    // From must match the connection point and To the free point by geometry; otherwise nothing
    // else is checked.
    if (!From.GeometryEquals(connectionForJointElement.ConnectionPoint) ||
      !To.GeometryEquals(connectionWithFreeTransformation))
    {
      return false;
    }

    var trunkLength = TrunkLength;
    // With the flag set, a symmetrical element uses its real From–To distance as trunk length. It
    // can then qualify for a transverse incut despite a zero nominal trunk.
    if (canTransverselyIncutSymmetricalJointElement && IsSymmetrical())
    {
      var fromPosition = From.Position;
      var toPosition = To.Position;
      trunkLength = fromPosition.DistanceTo(toPosition);
    }

    // A zero trunk fits only a non-transverse point. A nonzero trunk needs a transverse incut
    // point and must be strictly shorter than MovableTraceLength, so a 0.2 m trunk against 0.2 m
    // of movable length is rejected.
    if (trunkLength.Equals(Distance.Zero, Distance.Epsilon))
    {
      return !connectionForJointElement.IsTransverseIncutPoint();
    }
    else
    {
      return connectionForJointElement.IsTransverseIncutPoint() &&
        trunkLength.LessThan(connectionForJointElement.MovableTraceLength);
    }
  }

  /// <summary>
  /// Compares exactly, without tolerance, consistent with GetHashCode.
  /// </summary>
  public bool Equals(JointElement other) =>
    Angle.Equals(other.Angle)
    && From.Equals(other.From)
    && To.Equals(other.To)
    && Transformation.Equals(other.Transformation)
    && TrunkLength.Equals(other.TrunkLength)
    && ProductId.Equals(other.ProductId);

  public override bool Equals(object? obj)
  {
    if (obj is JointElement jointElement)
    {
      return Equals(jointElement);
    }
    return false;
  }

  public override int GetHashCode() => HashCode.Combine(Angle, From, To, Transformation, TrunkLength, ProductId);

  public static bool operator ==(JointElement left, JointElement right) => left.Equals(right);
  public static bool operator !=(JointElement left, JointElement right) => !left.Equals(right);
}
