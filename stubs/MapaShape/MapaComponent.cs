// Stand-in for the maker's framework (Solribex.Apresentacao.Graficos.MapaShape): the map component
// that keeps the layers, the reference position, the flags and the view modes. The renderer is not
// rebuilt: the drawing calls are plain stand-ins.
using System.Collections.ObjectModel;
using Solribex.Apresentacao.Graficos.MapaShape.Layers;
using Solribex.Apresentacao.Graficos.MapaShape.Layers.KDTree;
using Solribex.Apresentacao.Graficos.MapaShape.Layers.Mutables;
using Solribex.Drawing.Application;
using Solribex.Drawing.Application.Screens.SinglePrecision;
using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Apresentacao.Graficos.MapaShape;

/// <summary>
/// The sensor values of one primitive, in the order the readings list their sensors.
/// </summary>
public class Sensors(IEnumerable<float> values) : ReadOnlyCollection<float>(values.ToArray());

public static class CollectionExtensions
{
    public static Collection<T> ToCollection<T>(this IEnumerable<T> source) => new(source.ToList());
}

public class MapaComponent
{
    /// <summary>
    /// The screen and image devices serve only the renderer, which is a stand-in here.
    /// </summary>
    public MapaComponent(SinglePrecisionScreenFactory screenFactory, ImageFactory imageFactory)
    {
    }

    public LayerPrimitiveKdTree LayerPrimitiveKdTree { get; } = new();

    public LayerPrimitiveMutables LayerPrimitiveMutables { get; } = new();

    public LayerVehicles LayerVehicles { get; } = new();

    /// <summary>
    /// The position that anchors the map; the first real position offered sets it.
    /// </summary>
    public Position2D? CurrentReferencePosition { get; private set; }

    public List<Position2D> Bandeiras { get; } = [];

    public float ZoomValueDefault { get; set; }

    public bool NavigationMode { get; private set; }

    public bool PerspectiveMode { get; private set; }

    public void UpdateReferencePositionIfNull(Position2D position)
    {
        if (CurrentReferencePosition is null && position != Position2D.Empty)
        {
            CurrentReferencePosition = position;
        }
    }

    public void SetBandeira(Position2D position) => Bandeiras.Add(position);

    public void AddVehicle(Position2D posicao, float heading) => LayerVehicles.AddVehicle(posicao, heading);

    public void SetNavigationMode(bool navigationMode) => NavigationMode = navigationMode;

    public void SetPerspectiveMode(bool perspectiveMode) => PerspectiveMode = perspectiveMode;

    // The renderer's part: plain stand-ins, nothing is drawn.
    public void InvalidateDrawMapa(bool force = false) { }

    public void Centralize() { }

    public void UpdateLinesSize() { }
}
