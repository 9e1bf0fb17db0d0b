/*
 * Holds a connection's profile contours and hole count and presents them as groups of vertices
 * through a struct enumerator that foreach can use without an interface. It also lazily computes a
 * bounding box over all vertices plus OutVector. The first contour's group is marked specially
 * when there are no holes.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.MeshDecimation;
using Eldeza.MeshGeometry;
using Microsoft.Extensions.ObjectPool;

namespace Eldeza.CadViewDocuments;

internal sealed partial class ConnectionViewGeometry
{
    public static readonly Vector3 UnitNormal = Vector3.ZAxis;

    private readonly uint _holesCount;
    private readonly IReadOnlyList<ProfileContour> _profileContours;
    /// <summary>
    /// This field is not readonly because GetBoundingBox fills it on first use; a none value means
    /// the box has not been computed yet.
    /// </summary>
    private BoundingBox3D _boundingBox;

    /// <summary>
    /// Each access creates a new struct over the same contour list and hole count; the contours
    /// themselves are not copied.
    /// </summary>
    public VerticesGroupsCollection VerticesGroups => new(_profileContours, _holesCount);

    public BoundingBox3D GetBoundingBox()
    {
        // The box is computed only once, and later calls return the stored value.
        if (_boundingBox.IsNone())
        {
            var boundingBoxBuilder = new BoundingBox3D.Builder();
            foreach (var vertexGroup in VerticesGroups)
            {
                foreach (var vertex in vertexGroup)
                {
                    boundingBoxBuilder.AddPoint(vertex);
                }
            }

            // OutVector is added after every contour vertex, so the box encloses it as well.
            boundingBoxBuilder.AddPoint(OutVector);
            _boundingBox = boundingBoxBuilder.Build();
        }

        return _boundingBox;
    }

    public ConstantList<SlotViewGeometry> Slots { get; }

    public SpaceVector ScaledNormal { get; }

    /// <summary>
    /// Because it exposes a public GetEnumerator that returns a struct, foreach binds to this
    /// pattern directly and needs no IEnumerable.
    /// </summary>
    public readonly struct VerticesGroupsCollection
    {
        private readonly IReadOnlyList<ProfileContour> _profileContours;
        private readonly uint _holesCount;

        public VerticesGroupsCollection(IReadOnlyList<ProfileContour> profileContours, uint holesCount)
        {
            Guard.ThrowIf.Argument.IsNull(profileContours, nameof(profileContours));
            _profileContours = profileContours;
            _holesCount = holesCount;
        }

        public Enumerator GetEnumerator() => new(_profileContours, _holesCount);

        public struct Enumerator
        {
            private readonly IReadOnlyList<ProfileContour> _profileContours;
            private readonly uint _holesCount;
            /// <summary>
            /// Starting at -1 means the first MoveNext moves to contour 0; reading Current before
            /// MoveNext or after the last contour throws.
            /// </summary>
            private int _index = -1;

            public Enumerator(IReadOnlyList<ProfileContour> profileContours, uint holesCount)
            {
                Guard.ThrowIf.Argument.IsNull(profileContours, nameof(profileContours));
                _profileContours = profileContours;
                _holesCount = holesCount;
            }

            public bool MoveNext()
            {
                _index++;
                return _index < _profileContours.Count;
            }

            public VerticesGroup Current
            {
                get
                {
                    if (_index < 0 || _index >= _profileContours.Count)
                    {
                        throw new InvalidOperationException();
                    }

                    // The flag is true only for the first contour when the hole count is zero.
                    // With 3 contours and 0 holes the flags are true, false, false; with 1 hole
                    // all three are false.
                    return new VerticesGroup(_profileContours[_index].Vertices, _index == 0 && _holesCount == 0);
                }
            }
        }
    }
}
