// Stand-in for the maker's framework (Solribex.Mathematics.Model.Geographic): geographic positions and shapes.
namespace Solribex.Mathematics.Model.Geographic;

/// <summary>
/// A geographic position in degrees. <see cref="Empty"/> marks a reading without a real position.
/// </summary>
public readonly record struct Position2D(double Latitude, double Longitude)
{
    public static Position2D Empty => default;
}

public class GeoPolyLine2D(IEnumerable<Position2D> points)
{
    public IReadOnlyList<Position2D> Points { get; } = points.ToArray();

    public Position2D this[int index] => Points[index];
}

public class GeoPolygon2D(GeoPolyLine2D outline)
{
    /// <summary>
    /// The polygon's outline.
    /// </summary>
    public GeoPolyLine2D GeoPolyLine2D { get; } = outline;

    public Position2D this[int index] => GeoPolyLine2D[index];
}

public static class GeographicExtensions
{
    public static GeoPolyLine2D ToPolyline(this IEnumerable<Position2D> points) => new(points);
}
