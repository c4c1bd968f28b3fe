// Stand-in for the maker's framework (Solribex.Apresentacao.Graficos.MapaShape.Layers.Mutables):
// the layers whose single primitives can be replaced or removed. Nothing is drawn.
using Solribex.Mathematics.Model.Drawing;
using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Apresentacao.Graficos.MapaShape.Layers.Mutables;

public class LayerPrimitiveMutables
{
    public List<LayerPrimitives<Position2D, Sensors>> LayerPontosListMutable { get; } = [];
    public List<LayerPrimitives<GeoPolyLine2D, Sensors>> LayerPolyLineListMutable { get; } = [];
    public List<LayerPrimitives<GeoPolygon2D, Sensors>> LayerPolygonoListMutable { get; } = [];

    public void CriarLayerPontosMutable(IEnumerable<Position2D> pontos, IEnumerable<Sensors>? sensors, int existingIndex, bool isVisible, int sensorIndex, LegendWithPaint legenda)
        => LayerPrimitives<Position2D, Sensors>.CriarOuReemplazar(LayerPontosListMutable, existingIndex, pontos, sensors, isVisible, sensorIndex, legenda);

    public void CriarLayerPolyLineMutable(IEnumerable<GeoPolyLine2D> polylines, IEnumerable<Sensors>? sensors, int existingIndex, bool isVisible, int sensorIndex, LegendWithPaint legenda)
        => LayerPrimitives<GeoPolyLine2D, Sensors>.CriarOuReemplazar(LayerPolyLineListMutable, existingIndex, polylines, sensors, isVisible, sensorIndex, legenda);

    public void CriarLayerPolygonosMutable(IEnumerable<GeoPolygon2D> polygons, IEnumerable<Sensors> sensors, int existingIndex, bool isVisible, LegendWithPaint legenda, int sensorIndex)
        => LayerPrimitives<GeoPolygon2D, Sensors>.CriarOuReemplazar(LayerPolygonoListMutable, existingIndex, polygons, sensors, isVisible, sensorIndex, legenda);

    public void AddToLayerPontosMutable(int index, Position2D[] pontos) => LayerPontosListMutable[index].Add(pontos);
    public void AddToLayerPolylineMutable(int index, GeoPolyLine2D[] polylines) => LayerPolyLineListMutable[index].Add(polylines);
    public void AddToLayerPolygonosMutable(int index, GeoPolygon2D[] polygons) => LayerPolygonoListMutable[index].Add(polygons);

    public void ReplaceToLayerPontosMutable(int index, int pontoIndex, Position2D ponto) => LayerPontosListMutable[index].Primitives[pontoIndex] = ponto;
    public void ReplaceToLayerPolylineMutable(int index, int polylineIndex, GeoPolyLine2D polyline) => LayerPolyLineListMutable[index].Primitives[polylineIndex] = polyline;
    public void ReplaceToLayerPolygonMutable(int index, int polygonIndex, GeoPolygon2D polygon) => LayerPolygonoListMutable[index].Primitives[polygonIndex] = polygon;

    public void RemoveSpecificPontoInLayerPontosMutable(int layerIndex, int pontoIndex) => LayerPontosListMutable[layerIndex].RemoveAt(pontoIndex);
    public void RemoveSpecificPolylineInLayerPolylineMutable(int layerIndex, int polylineIndex) => LayerPolyLineListMutable[layerIndex].RemoveAt(polylineIndex);
    public void RemoveSpecificPolygonInLayerPolygonMutable(int layerIndex, int polygonIndex) => LayerPolygonoListMutable[layerIndex].RemoveAt(polygonIndex);

    /// <summary>Empties every layer of the kind; the layers stay.</summary>
    public void ClearPontosPrimitives() => LayerPontosListMutable.ForEach(layer => layer.Clear());
    public void ClearPolyLinePrimitives() => LayerPolyLineListMutable.ForEach(layer => layer.Clear());
    public void ClearPolygonosPrimitives() => LayerPolygonoListMutable.ForEach(layer => layer.Clear());

    /// <summary>Puts a new empty layer, with the default legend, sensor index and visibility, in the slot.</summary>
    public void ClearSpecificLayerPontosMutable(int index) => LayerPontosListMutable[index] = new();
    public void ClearSpecificLayerPolylineMutable(int index) => LayerPolyLineListMutable[index] = new();
    public void ClearSpecificLayerPolygonMutable(int index) => LayerPolygonoListMutable[index] = new();

    /// <summary>Removes the layer's primitives and values only.</summary>
    public void ClearSpecificLayerPontosMutablePontos(int index) => LayerPontosListMutable[index].Clear();
    public void ClearSpecificLayerPolylineMutablePolyline(int index) => LayerPolyLineListMutable[index].Clear();
    public void ClearSpecificLayerPolygonMutablePolygon(int index) => LayerPolygonoListMutable[index].Clear();

    public void ShowHideSpecificLayerPontual(int index, bool isVisible) => LayerPontosListMutable[index].Visivel = isVisible;
    public void ShowHideSpecificLayerPolyline(int index, bool isVisible) => LayerPolyLineListMutable[index].Visivel = isVisible;
    public void ShowHideSpecificLayerPolygono(int index, bool isVisible) => LayerPolygonoListMutable[index].Visivel = isVisible;
}
