// Stand-in for the maker's framework (Solribex.Apresentacao.Graficos.MapaShape.Layers.KDTree): the
// layers of every kind, one list per kind. A layer keeps its primitives and values; nothing is
// drawn and no tree is built.
using Solribex.Mathematics.Model.Drawing;
using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Apresentacao.Graficos.MapaShape.Layers.KDTree;

public enum TipoPonto { Ponto_Coordenada, Apontamento, Bandeira }

public enum TipoLinha { Linha, Linear }

public enum TipoPontoArray { Ponto_Coordenada, PontualLinha }

public enum TipoLinhaArray { Linha, Intermitente }

/// <summary>
/// Create with an index below 0 appends a layer, else replaces the one at that index; add appends
/// to a layer; clear-specific empties a layer in its slot; clear-all removes the kind's layers.
/// </summary>
public class LayerPrimitiveKdTree
{
    public List<LayerPrimitives<Position2D, Sensors>> LayerPontosKdTreeShape { get; } = [];
    public List<LayerPrimitives<GeoPolyLine2D, Sensors>> LayerPolyLineKdTreeShape { get; } = [];
    public List<LayerPrimitives<GeoPolygon2D, Sensors>> LayerPolygonoKdTreeShape { get; } = [];
    public List<LayerPrimitives<Position2D[], Sensors>> LayerPontosArrayKdTreeShape { get; } = [];
    public List<LayerPrimitives<GeoPolyLine2D[], Sensors>> LayerPolylineArrayKdTreeShape { get; } = [];
    public List<LayerPrimitives<GeoPolygon2D[], Sensors>> LayerPolygonArrayKdTreeShape { get; } = [];
    public List<LayerPrimitives<Position2D, Sensors>> LayerPontosKdTreeApontamentoAlarme { get; } = [];
    public List<LayerPrimitives<Position2D, Sensors>> LayerPontosKdTreeApontamentoAlarmeResumido { get; } = [];
    public List<LayerPrimitives<Position2D, Sensors>> LayerPontosKdTreeTelemetriaPontual { get; } = [];
    public List<LayerPrimitives<Position2D[], Sensors>> LayerPontosArrayKdTreeTelemetriaPontualResumida { get; } = [];
    public List<LayerPrimitives<GeoPolyLine2D, Sensors>> LayerPolyLineKdTreeTelemetriaIntermitente { get; } = [];
    public List<LayerPrimitives<GeoPolyLine2D[], Sensors>> LayerPolylineArrayKdTreeTelemetriaIntermitenteResumida { get; } = [];
    /// <summary>Each primitive is one reading's section polygons, with one Sensors per section.</summary>
    public List<LayerPrimitives<GeoPolygon2D[], Sensors[]>> LayerPolygonoKdTreeTelemetriaContinua { get; } = [];
    public List<LayerPrimitives<GeoPolygon2D, Sensors>> LayerPolygonoKdTreeTelemetriaContinuaResumida { get; } = [];

    #region Criar
    public void CriarLayerPontosKdTree(IEnumerable<Position2D> pontos, IEnumerable<Sensors> sensors, bool telemetria, int existingIndex, bool isVisible, int sensorIndex, LegendWithPaint legenda, TipoPonto tipoPonto = TipoPonto.Ponto_Coordenada)
        => LayerPrimitives<Position2D, Sensors>.CriarOuReemplazar(LayerPontos(telemetria, tipoPonto), existingIndex, pontos, sensors, isVisible, sensorIndex, legenda);

    /// <summary>
    /// Summarised alarms: the points with their legend messages; their values come with the adds.
    /// </summary>
    public void CriarLayerPontosKdTree(IEnumerable<Position2D> pontos, IEnumerable<string> mensagensLegenda, bool telemetria, int existingIndex, bool isVisible, int sensorIndex, LegendWithPaint legenda, TipoPonto tipoPonto)
        => LayerPrimitives<Position2D, Sensors>.CriarOuReemplazar(LayerPontos(telemetria, tipoPonto), existingIndex, pontos, null, isVisible, sensorIndex, legenda).Mensagens.AddRange(mensagensLegenda);

    public void CriarLayerPolyLineKdTree(IEnumerable<GeoPolyLine2D> polylines, IEnumerable<Sensors> sensors, bool telemetria, int existingIndex, bool isVisible, int sensorIndex, LegendWithPaint legenda, TipoLinha tipoLinha)
        => LayerPrimitives<GeoPolyLine2D, Sensors>.CriarOuReemplazar(telemetria ? LayerPolyLineKdTreeTelemetriaIntermitente : LayerPolyLineKdTreeShape, existingIndex, polylines, sensors, isVisible, sensorIndex, legenda);

    public void CriarLayerPolygonosKdTree(IEnumerable<GeoPolygon2D> polygons, IEnumerable<Sensors> sensors, int existingIndex, bool isVisible, LegendWithPaint legenda, int sensorIndex)
        => LayerPrimitives<GeoPolygon2D, Sensors>.CriarOuReemplazar(LayerPolygonoKdTreeShape, existingIndex, polygons, sensors, isVisible, sensorIndex, legenda);

    public void CriarLayerKdTreePontosArray(IEnumerable<Position2D[]> pontos, IEnumerable<Sensors> sensors, bool telemetria, bool isVisible, int sensorIndex, LegendWithPaint legenda, int existingIndex, TipoPontoArray tipoPontoArray)
        => LayerPrimitives<Position2D[], Sensors>.CriarOuReemplazar(telemetria ? LayerPontosArrayKdTreeTelemetriaPontualResumida : LayerPontosArrayKdTreeShape, existingIndex, pontos, sensors, isVisible, sensorIndex, legenda);

    public void CriarLayerKdTreePolylineArray(IEnumerable<GeoPolyLine2D[]> polylines, IEnumerable<Sensors> sensors, bool telemetria, bool isVisible, int sensorIndex, LegendWithPaint legenda, int existingIndex, TipoLinhaArray tipoLinhaArray)
        => LayerPrimitives<GeoPolyLine2D[], Sensors>.CriarOuReemplazar(telemetria ? LayerPolylineArrayKdTreeTelemetriaIntermitenteResumida : LayerPolylineArrayKdTreeShape, existingIndex, polylines, sensors, isVisible, sensorIndex, legenda);

    public void CriarLayerKdTreePolygonArray(IEnumerable<GeoPolygon2D[]> polygons, IEnumerable<Sensors> sensors, bool telemetria, bool isVisible, int sensorIndex, LegendWithPaint legenda, int existingIndex)
        => LayerPrimitives<GeoPolygon2D[], Sensors>.CriarOuReemplazar(LayerPolygonArrayKdTreeShape, existingIndex, polygons, sensors, isVisible, sensorIndex, legenda);

    public void CriarLayerTelemetriaPolygonosKdTree(IEnumerable<GeoPolygon2D[]> polygons, IEnumerable<Sensors[]> sensors, IEnumerable<bool[]> status, bool isVisible, int sensorIndex, LegendWithPaint legenda, int index)
        => LayerPrimitives<GeoPolygon2D[], Sensors[]>.CriarOuReemplazar(LayerPolygonoKdTreeTelemetriaContinua, index, polygons, sensors, isVisible, sensorIndex, legenda).Status.AddRange(status);

    public void CriarLayerTelemetriaPolygonosSecaoKdTree(IEnumerable<GeoPolygon2D[]> polygons, IEnumerable<Sensors[]> sensors, IEnumerable<bool[]> status, bool isVisible, int sensorIndex, LegendWithPaint legenda, int index)
        => CriarLayerTelemetriaPolygonosKdTree(polygons, sensors, status, isVisible, sensorIndex, legenda, index);

    public void CriarLayerKdTreePolygonResumido(IEnumerable<GeoPolygon2D> polygons, IEnumerable<Sensors> sensors, bool telemetria, bool isVisible, int sensorIndex, LegendWithPaint legenda, int index)
        => LayerPrimitives<GeoPolygon2D, Sensors>.CriarOuReemplazar(LayerPolygonoKdTreeTelemetriaContinuaResumida, index, polygons, sensors, isVisible, sensorIndex, legenda);

    private List<LayerPrimitives<Position2D, Sensors>> LayerPontos(bool telemetria, TipoPonto tipoPonto) => !telemetria ? LayerPontosKdTreeShape : tipoPonto switch
    {
        TipoPonto.Apontamento => LayerPontosKdTreeApontamentoAlarme,
        TipoPonto.Bandeira => LayerPontosKdTreeApontamentoAlarmeResumido,
        _ => LayerPontosKdTreeTelemetriaPontual,
    };
    #endregion

    #region AddTo
    public void AddToLayerKdTreePontos(int index, Position2D[] pontos) => LayerPontosKdTreeShape[index].Add(pontos);
    public void AddToLayerShapePolylineKdTree(int index, GeoPolyLine2D[] polylines) => LayerPolyLineKdTreeShape[index].Add(polylines);
    public void AddToLayerShapePolygonosKdTree(int index, GeoPolygon2D[] polygons) => LayerPolygonoKdTreeShape[index].Add(polygons);
    public void AddToLayerKdTreeShapePontosArray(int index, IEnumerable<Position2D[]> pontos) => LayerPontosArrayKdTreeShape[index].Add(pontos);
    public void AddToLayerKdTreeShapePolylineArray(int index, IEnumerable<GeoPolyLine2D[]> polylines) => LayerPolylineArrayKdTreeShape[index].Add(polylines);
    public void AddToLayerKdTreePolygonArray(int index, IEnumerable<GeoPolygon2D[]> polygons) => LayerPolygonArrayKdTreeShape[index].Add(polygons);
    public void AddToLayerApontamentoAlarmeKdTreePontos(int index, IEnumerable<Position2D> pontos, IEnumerable<Sensors> sensors) => LayerPontosKdTreeApontamentoAlarme[index].Add(pontos, sensors);
    public void AddToLayerApontamentoAlarmeResumidoKdTreePontos(int index, IEnumerable<Position2D> pontos, IEnumerable<Sensors> sensors) => LayerPontosKdTreeApontamentoAlarmeResumido[index].Add(pontos, sensors);
    public void AddToLayerTelemetriaKdTreePontos(int index, IEnumerable<Position2D> pontos, IEnumerable<Sensors> sensors) => LayerPontosKdTreeTelemetriaPontual[index].Add(pontos, sensors);
    public void AddToLayerKdTreeTelemetriaPontualResumida(int index, IEnumerable<Position2D[]> pontos, IEnumerable<Sensors> sensors) => LayerPontosArrayKdTreeTelemetriaPontualResumida[index].Add(pontos, sensors);
    public void AddToLayerTelemetriaPolylineKdTree(int index, IEnumerable<GeoPolyLine2D> polylines, IEnumerable<Sensors> sensors) => LayerPolyLineKdTreeTelemetriaIntermitente[index].Add(polylines, sensors);
    public void AddToLayerTelemetriaKdTreePolylineArray(int index, IEnumerable<GeoPolyLine2D[]> polylines, IEnumerable<Sensors> sensors) => LayerPolylineArrayKdTreeTelemetriaIntermitenteResumida[index].Add(polylines, sensors);
    public void AddToLayerTelemetriaKdTreePolygonResumido(int index, IEnumerable<GeoPolygon2D> polygons, IEnumerable<Sensors> sensors) => LayerPolygonoKdTreeTelemetriaContinuaResumida[index].Add(polygons, sensors);

    /// <summary>
    /// One Sensors per reading (its averages): every section of that reading takes it.
    /// </summary>
    public void AddToLayerKdTreePolygonosTelemetria(int index, IReadOnlyList<GeoPolygon2D[]> polygons, IEnumerable<Sensors> sensors, IEnumerable<bool[]> status)
        => AddToLayerKdTreePolygonosTelemetriaSecao(index, polygons, sensors.Select((s, i) => Enumerable.Repeat(s, polygons[i].Length).ToArray()), status);

    public void AddToLayerKdTreePolygonosTelemetriaSecao(int index, IEnumerable<GeoPolygon2D[]> polygons, IEnumerable<Sensors[]> sensors, IEnumerable<bool[]> status)
    {
        LayerPolygonoKdTreeTelemetriaContinua[index].Add(polygons, sensors);
        LayerPolygonoKdTreeTelemetriaContinua[index].Status.AddRange(status);
    }
    #endregion

    #region Clear
    public void ClearSpecificLayerPontosKdTreeShapePontos(int index) => LayerPontosKdTreeShape[index].Clear();
    public void ClearAllLayerPontosKdTreeShapePontos() => LayerPontosKdTreeShape.Clear();
    public void ClearSpecificLayerPontosKdTreeShapeLinha(int index) => LayerPolyLineKdTreeShape[index].Clear();
    public void ClearAllLayerPontosKdTreeShapeLinha() => LayerPolyLineKdTreeShape.Clear();
    public void ClearSpecificLayerPolygonKdTreeShapePolygon(int index) => LayerPolygonoKdTreeShape[index].Clear();
    public void ClearAllLayerPolygonsKdTreeShapePolygon() => LayerPolygonoKdTreeShape.Clear();
    public void ClearSpecificLayerPontosKdTreeShapePontosArray(int index) => LayerPontosArrayKdTreeShape[index].Clear();
    public void ClearAllLayerPontosKdTreeShapePontosArray() => LayerPontosArrayKdTreeShape.Clear();
    public void ClearSpecificLayerPolylineKdTreeShapePolylineArray(int index) => LayerPolylineArrayKdTreeShape[index].Clear();
    public void ClearAllLayerPolylineKdTreeShapePolylineArray() => LayerPolylineArrayKdTreeShape.Clear();
    public void ClearSpecificLayerPolygonKdTreeShapePolygonArray(int index) => LayerPolygonArrayKdTreeShape[index].Clear();
    public void ClearAllLayerPolygonKdTreeShapePolygonArray() => LayerPolygonArrayKdTreeShape.Clear();
    public void ClearSpecificLayerPontosKdTreeApontamentoAlarme(int index) => LayerPontosKdTreeApontamentoAlarme[index].Clear();
    public void ClearAllLayerPontosKdTreeApontamentoAlarme() => LayerPontosKdTreeApontamentoAlarme.Clear();
    public void ClearSpecificLayerPontosKdTreeApontamentoAlarmeResumido(int index) => LayerPontosKdTreeApontamentoAlarmeResumido[index].Clear();
    public void ClearAllLayerPontosKdTreeApontamentoAlarmeResumido() => LayerPontosKdTreeApontamentoAlarmeResumido.Clear();
    public void ClearSpecificLayerPontosKdTreeTelemetriaPontual(int index) => LayerPontosKdTreeTelemetriaPontual[index].Clear();
    public void ClearAllLayerPontosKdTreeTelemetriaPontual() => LayerPontosKdTreeTelemetriaPontual.Clear();
    public void ClearSpecificLayerPontosKdTreeTelemetriaPontualResumida(int index) => LayerPontosArrayKdTreeTelemetriaPontualResumida[index].Clear();
    public void ClearAllLayerPontosKdTreeTelemetriaPontualResumida() => LayerPontosArrayKdTreeTelemetriaPontualResumida.Clear();
    public void ClearSpecificLayerPolylinesKdTreeTelemetriaIntermitente(int index) => LayerPolyLineKdTreeTelemetriaIntermitente[index].Clear();
    public void ClearAllLayerPolylinesKdTreeTelemetriaIntermitente() => LayerPolyLineKdTreeTelemetriaIntermitente.Clear();
    public void ClearSpecificLayerPolylineKdTreeTelemetriaIntermitenteResumida(int index) => LayerPolylineArrayKdTreeTelemetriaIntermitenteResumida[index].Clear();
    public void ClearAllLayerPolylineKdTreeTelemetriaIntermitenteResumida() => LayerPolylineArrayKdTreeTelemetriaIntermitenteResumida.Clear();
    public void ClearSpecificLayerPolygonKdTreeTelemetriaContinua(int index) => LayerPolygonoKdTreeTelemetriaContinua[index].Clear();
    public void ClearAllLayerPolygonKdTreeTelemetriaContinua() => LayerPolygonoKdTreeTelemetriaContinua.Clear();
    public void ClearSpecificLayerPolygonKdTreeTelemetriaContinuaResumida(int index) => LayerPolygonoKdTreeTelemetriaContinuaResumida[index].Clear();
    public void ClearAllLayerPolygonKdTreeTelemetriaContinuaResumida() => LayerPolygonoKdTreeTelemetriaContinuaResumida.Clear();
    #endregion

    #region ShowHide
    public void ShowHideSpecificLayerShapePontos(int index, bool isVisible) => LayerPontosKdTreeShape[index].Visivel = isVisible;
    public void ShowHideSpecificLayerShapeLinha(int index, bool isVisible) => LayerPolyLineKdTreeShape[index].Visivel = isVisible;
    public void ShowHideSpecificLayerShapePolygon(int index, bool isVisible) => LayerPolygonoKdTreeShape[index].Visivel = isVisible;
    public void ShowHideSpecificShapePontosArray(int index, bool isVisible) => LayerPontosArrayKdTreeShape[index].Visivel = isVisible;
    public void ShowHideSpecificShapePolylineArray(int index, bool isVisible) => LayerPolylineArrayKdTreeShape[index].Visivel = isVisible;
    public void ShowHideSpecificShapePolygonArray(int index, bool isVisible) => LayerPolygonArrayKdTreeShape[index].Visivel = isVisible;
    public void ShowHideSpecificLayerApontamentoAlarme(int index, bool isVisible) => LayerPontosKdTreeApontamentoAlarme[index].Visivel = isVisible;
    public void ShowHideSpecificLayerApontamentoAlarmeResumido(int index, bool isVisible) => LayerPontosKdTreeApontamentoAlarmeResumido[index].Visivel = isVisible;
    public void ShowHideSpecificLayerTelemetriaPontual(int index, bool isVisible) => LayerPontosKdTreeTelemetriaPontual[index].Visivel = isVisible;
    public void ShowHideSpecificLayerTelementriaPontualResumida(int index, bool isVisible) => LayerPontosArrayKdTreeTelemetriaPontualResumida[index].Visivel = isVisible;
    public void ShowHideSpecificTelemetriaIntermitente(int index, bool isVisible) => LayerPolyLineKdTreeTelemetriaIntermitente[index].Visivel = isVisible;
    public void ShowHideSpecificTelemetriaIntermitenteResumida(int index, bool isVisible) => LayerPolylineArrayKdTreeTelemetriaIntermitenteResumida[index].Visivel = isVisible;
    public void ShowHideSpecificLayerTelemetriaContinua(int index, bool isVisible) => LayerPolygonoKdTreeTelemetriaContinua[index].Visivel = isVisible;
    public void ShowHideSpecificLayerTelemetriaContinuaResumida(int index, bool isVisible) => LayerPolygonoKdTreeTelemetriaContinuaResumida[index].Visivel = isVisible;
    #endregion

    #region Legend and sensor index
    public void SetSpecificLegendToShapePontoLayer(int index, LegendWithPaint legenda) => LayerPontosKdTreeShape[index].LegendaStrategy = legenda;
    public void SetSpecificLegendToShapeLinhaLayer(int index, LegendWithPaint legenda) => LayerPolyLineKdTreeShape[index].LegendaStrategy = legenda;
    public void SetSpecificLegendToShapePolygonLayer(int index, LegendWithPaint legenda) => LayerPolygonoKdTreeShape[index].LegendaStrategy = legenda;
    public void SetSpecificLegendToApontamentoAlarmeLayer(int index, LegendWithPaint legenda) => LayerPontosKdTreeApontamentoAlarme[index].LegendaStrategy = legenda;
    public void SetSpecificLegendToApontamentoAlarmeResumidoLayer(int index, LegendWithPaint legenda) => LayerPontosKdTreeApontamentoAlarmeResumido[index].LegendaStrategy = legenda;
    public void SetSpecificLegendToTelemetriaPontualLayer(int index, LegendWithPaint legenda) => LayerPontosKdTreeTelemetriaPontual[index].LegendaStrategy = legenda;
    public void SetSpecificLegendToTelemetriaPontualResumidaLayer(int index, LegendWithPaint legenda) => LayerPontosArrayKdTreeTelemetriaPontualResumida[index].LegendaStrategy = legenda;
    public void SetSpecificLegendToTelemetriaIntermitenteLayer(int index, LegendWithPaint legenda) => LayerPolyLineKdTreeTelemetriaIntermitente[index].LegendaStrategy = legenda;
    public void SetSpecificLegendToTelemetriaIntermitenteResumidaLayer(int index, LegendWithPaint legenda) => LayerPolylineArrayKdTreeTelemetriaIntermitenteResumida[index].LegendaStrategy = legenda;
    public void SetSpecificLegendToTelemetriaContinuaLayer(int index, LegendWithPaint legenda) => LayerPolygonoKdTreeTelemetriaContinua[index].LegendaStrategy = legenda;
    public void SetSpecificLegendToTelemetriaContinuaResumidaLayer(int index, LegendWithPaint legenda) => LayerPolygonoKdTreeTelemetriaContinuaResumida[index].LegendaStrategy = legenda;

    public void SetSpecificSensorIndexToShapePontoLayer(int index, int sensorIndex) => LayerPontosKdTreeShape[index].SensorIndex = sensorIndex;
    public void SetSpecificSensorIndexToShapeLinhaLayer(int index, int sensorIndex) => LayerPolyLineKdTreeShape[index].SensorIndex = sensorIndex;
    public void SetSpecificSensorIndexToShapePolygonLayer(int index, int sensorIndex) => LayerPolygonoKdTreeShape[index].SensorIndex = sensorIndex;
    public void SetSpecificSensorIndexToApontamentoAlarmeLayer(int index, int sensorIndex) => LayerPontosKdTreeApontamentoAlarme[index].SensorIndex = sensorIndex;
    public void SetSpecificSensorIndexToApontamentoAlarmeResumidoLayer(int index, int sensorIndex) => LayerPontosKdTreeApontamentoAlarmeResumido[index].SensorIndex = sensorIndex;
    public void SetSpecificSensorIndexToTelemetriaPontualLayer(int index, int sensorIndex) => LayerPontosKdTreeTelemetriaPontual[index].SensorIndex = sensorIndex;
    public void SetSpecificSensorIndexToTelemetriaPontualResumidaLayer(int index, int sensorIndex) => LayerPontosArrayKdTreeTelemetriaPontualResumida[index].SensorIndex = sensorIndex;
    public void SetSpecificSensorIndexToTelemetriaIntermitenteLayer(int index, int sensorIndex) => LayerPolyLineKdTreeTelemetriaIntermitente[index].SensorIndex = sensorIndex;
    public void SetSpecificSensorIndexToTelemetriaIntermitenteResumidaLayer(int index, int sensorIndex) => LayerPolylineArrayKdTreeTelemetriaIntermitenteResumida[index].SensorIndex = sensorIndex;
    public void SetSpecificSensorIndexToTelemetriaContinuaLayer(int index, int sensorIndex) => LayerPolygonoKdTreeTelemetriaContinua[index].SensorIndex = sensorIndex;
    public void SetSpecificSensorIndexToTelemetriaContinuaResumidaLayer(int index, int sensorIndex) => LayerPolygonoKdTreeTelemetriaContinuaResumida[index].SensorIndex = sensorIndex;
    #endregion
}
