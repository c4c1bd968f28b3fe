/*
 * Builds and extends the map's point, polyline and polygon layers, each coloured through a legend
 * from per-geometry sensor values. There are three families: KD-tree layers and KD-tree array
 * layers kept in LayerPrimitiveKdTree, and mutable layers in LayerPrimitiveMutables, which also
 * let a single item be replaced in place. Most methods check their input, pass the first usable
 * position to UpdateReferencePositionIfNull so the map has an anchor, hand the geometry to the
 * layer store, then call InvalidateDrawMapa to request a redraw. Alarm-pointing layers are tracked
 * by identity in IndexApontamentoAlarmeDictionary, so that a later create replaces the same layer
 * and an append finds it.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Solribex.Apresentacao.Graficos.MapaShape;
using Solribex.Apresentacao.Graficos.MapaShape.Layers;
using Solribex.Apresentacao.Graficos.MapaShape.Layers.KDTree;
using Solribex.Apresentacao.Graficos.MapaShape.Layers.Mutables;
using Solribex.Drawing.Application;
using Solribex.Drawing.Application.Screens.SinglePrecision;
using Solribex.Mathematics;
using Solribex.Mathematics.Model.Drawing;
using Solribex.Mathematics.Model.Geographic;
using Solribex.Validation;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarme;
using Solribex.Maquina.Mensagens.ModuloOperacao.ApontamentosAlarme.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.Sensores.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Dominio.Mensagens.ModuloCapacidade.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosAplicando.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao;

namespace Solribex.Maquina.Cadastro.Mapas.MapaShape;

public partial class MapaComponentMaquina : MapaComponent
{
    #region Layers
    public Dictionary<IdentidadeDispositivo, int> VehiclesIndexDictionary { get; } = new Dictionary<IdentidadeDispositivo, int>();
    public Dictionary<IdentidadeDispositivoControlando, int> ImplementIndexDictionary { get; } = new Dictionary<IdentidadeDispositivoControlando, int>();
    /// <summary>
    /// Maps an alarm-pointing identity to the index of its layer in
    /// LayerPrimitiveKdTree.LayerPontosKdTreeApontamentoAlarme. CriarOuReemplazarApontamentoAlarme
    /// fills it when it creates a layer. It is read to replace that layer or to append to it.
    /// </summary>
    public Dictionary<IdentidadeDispositivoAplicando, int> IndexApontamentoAlarmeDictionary { get; } = new Dictionary<IdentidadeDispositivoAplicando, int>();
    public Dictionary<IdentidadeDispositivoAplicando, int> IndexTelemetriaPontualDictionary { get; } = new Dictionary<IdentidadeDispositivoAplicando, int>();
    public Dictionary<IdentidadeDispositivoAplicando, int> IndexTelemetriaIntermitenteDictionary { get; } = new Dictionary<IdentidadeDispositivoAplicando, int>();
    public Dictionary<IdentidadeDispositivoAplicando, int> IndexTelemetriaContinuaDictionary { get; } = new Dictionary<IdentidadeDispositivoAplicando, int>();
    public Dictionary<IdentidadeDispositivoAplicando, int> IndexApontametoAlarmeResumidoDictionary { get; } = new Dictionary<IdentidadeDispositivoAplicando, int>();
    public Dictionary<IdentidadeDispositivoAplicando, int> IndexTelemetriaPontualResumidoDictionary { get; } = new Dictionary<IdentidadeDispositivoAplicando, int>();
    public Dictionary<IdentidadeDispositivoAplicando, int> IndexTelemetriaIntermitenteResumidoDictionary { get; } = new Dictionary<IdentidadeDispositivoAplicando, int>();
    public Dictionary<IdentidadeDispositivoAplicando, int> IndexTelemetriaContinuaResumidoDictionary { get; } = new Dictionary<IdentidadeDispositivoAplicando, int>();
    #endregion
    #region Construtor

    /// <summary>
    /// Only hands the screen and image factories to MapaComponent; this class keeps no state of its
    /// own beyond the index dictionaries.
    /// </summary>
    public MapaComponentMaquina(SinglePrecisionScreenFactory screenFactory, ImageFactory imageFactory) : base(screenFactory, imageFactory)
    {
    }
    #endregion
    #region Layer KD Tree

    /// <summary>
    /// Creates or replaces the shape layer (points).
    /// </summary>
    /// <param name="points">The points.</param>
    /// <param name="sensorValues">The sensor values distributed on the colered red scale(from 0 to 1).</param>
    /// <exception cref="ArgumentNullException"></exception>
    public void CriarOuReemplazarLayerShapePontosKdTree(
        Collection<Position2D> points,
        Collection<Sensors> sensorValues,
        LegendWithPaint legendaStrategy,
        int sensorIndex,
        int existingIndex,
        bool isVisible = true)
    {
        Requires.NotNull(points, nameof(points));
        Requires.NotNull(sensorValues, nameof(sensorValues));
        // The counts must match because the point at position i is coloured by the Sensors entry
        // at the same position; a mismatch stops the call before any layer changes.
        Verify.Operation(points.Count == sensorValues.Count, Solribex.Maquina.Cadastro.Mapas.Strings.DifferentSizeOfGeometriesAndSensors);
        if (points.Count > 0)
        {
            // Only the first point is offered as the anchor. An empty collection skips this step
            // and still reaches the layer call.
            UpdateReferencePositionIfNull(points[0]);
        }
        // existingIndex picks the layer to replace. TipoPonto.Ponto_Coordenada sets this layer
        // apart from the TipoPonto.Apontamento layers that the alarm methods build.
        LayerPrimitiveKdTree.CriarLayerPontosKdTree(points, sensorValues, false, existingIndex, isVisible, sensorIndex, legendaStrategy, TipoPonto.Ponto_Coordenada);
        // Requests a redraw so the changed layer shows; every mutating method here ends this way.
        InvalidateDrawMapa();
    }

    public void AddToLayerKdTreePontos(int index, Position2D[] newPontos)
    {
        if (newPontos is null) { return; }
        // A null batch is a silent no-op, but an empty array throws, so callers must drop empty
        // batches before calling.
        if (newPontos.Length == 0) { throw new Exception("Empty list for layer pontos"); }
        UpdateReferencePositionIfNull(newPontos[0]);
        LayerPrimitiveKdTree.AddToLayerKdTreePontos(index, newPontos);
        InvalidateDrawMapa();
    }

    /// <summary>
    /// Creates or replaces the shape layer KdTree (Polylines).
    /// </summary>
    public void CriarOuReemplazarLayerShapePolyLineKdTree(
        Collection<GeoPolyLine2D> geoPolyline,
        Collection<Sensors> sensorValues,
        LegendWithPaint legendaStrategy,
        int sensorIndex,
        int existingIndex,
        bool isVisible = true)
    {
        Requires.NotNull(geoPolyline, nameof(geoPolyline));
        Requires.NotNull(sensorValues, nameof(sensorValues));
        // Same rule as the point layer, enforced with an explicit InvalidOperationException
        // carrying the same message.
        if (geoPolyline.Count != sensorValues.Count) { throw new InvalidOperationException(Solribex.Maquina.Cadastro.Mapas.Strings.DifferentSizeOfGeometriesAndSensors); }
        if (geoPolyline.Count > 0)
        {
            // The first vertex of the first polyline serves as the anchor, so that polyline needs
            // at least one vertex.
            UpdateReferencePositionIfNull(geoPolyline[0][0]);
        }
        LayerPrimitiveKdTree.CriarLayerPolyLineKdTree(geoPolyline, sensorValues, false, existingIndex, isVisible, sensorIndex, legendaStrategy, TipoLinha.Linha);
        InvalidateDrawMapa();
    }

    public void AddToLayerKdTreePolyline(int index, GeoPolyLine2D[] newPolylines)
    {
        if (newPolylines is null) { return; }
        if (newPolylines.Length == 0) { throw new Exception("Empty list for layer Polyline"); }
        UpdateReferencePositionIfNull(newPolylines[0][0]);
        LayerPrimitiveKdTree.AddToLayerShapePolylineKdTree(index, newPolylines);
        InvalidateDrawMapa();
    }

    /// <summary>
    /// Creates or replaces the shape layer KdTree (Polygons).
    /// </summary>
    public void CriarOuReemplazarLayerShapePolygonosKdTree(Collection<GeoPolygon2D> geoPoly, Collection<Sensors> sensorValues, LegendWithPaint legendaStrategy, int sensorIndex, int existingIndex, bool isVisible = true)
    {
        Requires.NotNull(geoPoly, nameof(geoPoly));
        Requires.NotNull(sensorValues, nameof(sensorValues));
        if (geoPoly.Count != sensorValues.Count) { throw new InvalidOperationException(Solribex.Maquina.Cadastro.Mapas.Strings.DifferentSizeOfGeometriesAndSensors); }
        if (geoPoly.Count > 0)
        {
            UpdateReferencePositionIfNull(geoPoly[0][0]);
        }
        // Unlike the polyline call, no line type is passed, and the arguments run existingIndex,
        // isVisible, legendaStrategy, sensorIndex.
        LayerPrimitiveKdTree.CriarLayerPolygonosKdTree(geoPoly, sensorValues, existingIndex, isVisible, legendaStrategy, sensorIndex);
        InvalidateDrawMapa();
    }

    public void AddToLayerKdTreePolygonos(int index, GeoPolygon2D[] newPolygons)
    {
        if (newPolygons is null) { return; }
        if (newPolygons.Length == 0) { throw new Exception("Empty list for layer Polygon"); }
        UpdateReferencePositionIfNull(newPolygons[0][0]);
        LayerPrimitiveKdTree.AddToLayerShapePolygonosKdTree(index, newPolygons);
        InvalidateDrawMapa();
    }
    #endregion
    #region Layer KD Tree Array
    public void CriarOuReemplazarLayerShapePontosArrayKdTree(Collection<Position2D[]> positions, Collection<Sensors> sensoresPositions, LegendWithPaint legendaStrategy, bool isVisible, int existingIndex)
    {
        Requires.NotNull(positions, nameof(positions));
        // Unlike the single-geometry KD-tree creators, an empty collection throws here instead of
        // building an empty layer.
        if (positions.Count == 0) { throw new Exception("Empty list for layer Pontos Array"); }
        // Anchors on the first position of the first array, which therefore must not be empty.
        UpdateReferencePositionIfNull(positions[0][0]);
        // The sensor index is fixed at 0 here, where the single-geometry creators take it as a
        // parameter.
        LayerPrimitiveKdTree.CriarLayerKdTreePontosArray(positions, sensoresPositions, false, isVisible, 0, legendaStrategy, existingIndex, TipoPontoArray.Ponto_Coordenada);
        InvalidateDrawMapa();
    }

    public void AddToLayerKdTreePontosArray(int index, Collection<Position2D[]> newPontosArray, float pointRadius)
    {
        if (newPontosArray is null) { return; }
        if (newPontosArray.Count == 0) { throw new Exception("Empty list for layer Pontos Array"); }
        LayerPrimitiveKdTree.AddToLayerKdTreeShapePontosArray(index, newPontosArray);
        // After appending, this calls Centralize where the single-geometry appends call
        // UpdateReferencePositionIfNull.
        Centralize();
        InvalidateDrawMapa();
    }

    public void CriarOuReemplazarLayerPolylineArrayKdTree(Collection<GeoPolyLine2D[]> polylines, Collection<Sensors> sensoresPositions, LegendWithPaint legendaStrategy, bool isVisible, int existingIndex)
    {
        Requires.NotNull(polylines, nameof(polylines));
        if (polylines.Count == 0) { throw new Exception("Empty list for layer Polylines Array"); }
        // The anchor is the first point of the first polyline in the first array, reached through
        // its Points collection.
        UpdateReferencePositionIfNull(polylines[0][0].Points[0]);
        LayerPrimitiveKdTree.CriarLayerKdTreePolylineArray(polylines, sensoresPositions, false, isVisible, 0, legendaStrategy, existingIndex, TipoLinhaArray.Linha);
        InvalidateDrawMapa();
    }

    public void AddToLayerKdTreePolylineArray(int index, Collection<GeoPolyLine2D[]> newPolylinesArray)
    {
        if (newPolylinesArray is null) { return; }
        if (newPolylinesArray.Count == 0) { throw new Exception("Empty list for layer Polylines Array"); }
        LayerPrimitiveKdTree.AddToLayerKdTreeShapePolylineArray(index, newPolylinesArray);
        Centralize();
        InvalidateDrawMapa();
    }

    public void CriarOuReemplazarLayerPolygonArrayKdTree(Collection<GeoPolygon2D[]> polygons, Collection<Sensors> sensoresPositions, LegendWithPaint legendaStrategy, bool isVisible, int existingIndex)
    {
        Requires.NotNull(polygons, nameof(polygons));
        if (polygons.Count == 0) { throw new Exception("Empty list for layer Polygons Array"); }
        // The anchor is the first vertex of the first polygon in the first array.
        UpdateReferencePositionIfNull(polygons[0][0][0]);
        LayerPrimitiveKdTree.CriarLayerKdTreePolygonArray(polygons, sensoresPositions, false, isVisible, 0, legendaStrategy, existingIndex);
        InvalidateDrawMapa();
    }

    public void AddToLayerKdTreePolygonArray(int index, Collection<GeoPolygon2D[]> newPolygonsArray)
    {
        if (newPolygonsArray is null) { return; }
        if (newPolygonsArray.Count == 0) { throw new Exception("Empty list for layer Polygons Array"); }
        LayerPrimitiveKdTree.AddToLayerKdTreePolygonArray(index, newPolygonsArray);
        Centralize();
        InvalidateDrawMapa();
    }
    #endregion
    #region Layer Mutable
    /// <summary>
    /// Creates or replaces the shape layer (points).
    /// </summary>
    /// <param name="points">The points.</param>
    /// <param name="sensorValues">The sensor values distributed on the colored red scale (from 0 to 1).</param>
    public void CriarOuReemplazarLayerPontosMutable(Collection<Position2D> points, Collection<Sensors> sensorValues, LegendWithPaint legendaStrategy, int sensorIndex, int existingIndex, bool isVisible = true)
    {
        // Only the points are checked here; sensorValues goes to the layer store without the count
        // check made by the KD-tree version.
        Requires.NotNull(points, nameof(points));

        if (points.Count > 0)
        {
            UpdateReferencePositionIfNull(points[0]);
        }

        LayerPrimitiveMutables.CriarLayerPontosMutable(points, sensorValues, existingIndex, isVisible, sensorIndex, legendaStrategy);
        
        InvalidateDrawMapa();
    }

    public void AddToLayerPontosMutable(int index, Position2D[] newPontos)
    {
        if (newPontos is null) { return; }
        if (newPontos.Length == 0) { throw new Exception("Empty list for layer pontos"); }
        UpdateReferencePositionIfNull(newPontos[0]);
        LayerPrimitiveMutables.AddToLayerPontosMutable(index, newPontos);
        InvalidateDrawMapa();
    }

    /// <summary>
    /// Replaces the point at pontoIndex inside layer index. The new point is also offered as the
    /// anchor, so a replacement on an empty map sets the reference position.
    /// </summary>
    public void ReplacePontoToLayerPontosMutable(int index, int pontoIndex, Position2D newPonto)
    {
        UpdateReferencePositionIfNull(newPonto);
        LayerPrimitiveMutables.ReplaceToLayerPontosMutable(index, pontoIndex, newPonto);
        InvalidateDrawMapa();
    }

    /// <summary>
    /// Creates or replaces the shape layer (Polylines).
    /// </summary>
    public void CriarOuReemplazarLayerPolyLineMutable(
        Collection<GeoPolyLine2D> geoPolyline,
        Collection<Sensors> sensorValues,
        LegendWithPaint legendaStrategy,
        int sensorIndex,
        int existingIndex,
        bool isVisible = true)
    {
        Requires.NotNull(geoPolyline, nameof(geoPolyline));
        if (geoPolyline.Count > 0)
        {
            UpdateReferencePositionIfNull(geoPolyline[0][0]);
        }

        LayerPrimitiveMutables.CriarLayerPolyLineMutable(geoPolyline, sensorValues, existingIndex, isVisible, sensorIndex, legendaStrategy);
        
        // UpdateLinesSize runs after a polyline layer is created and after a single polyline is
        // replaced; the append path below does not call it.
        UpdateLinesSize();
        InvalidateDrawMapa();
    }

    public void AddToLayerPolylineMutable(int index, GeoPolyLine2D[] newPolylines)
    {
        if (newPolylines is null) { return; }
        if (newPolylines.Length == 0) { throw new Exception("Empty list for layer Polyline"); }
        UpdateReferencePositionIfNull(newPolylines[0][0]);
        LayerPrimitiveMutables.AddToLayerPolylineMutable(index, newPolylines);
        InvalidateDrawMapa();
    }

    /// <summary>
    /// pontoIndex here addresses the polyline to replace within layer index.
    /// </summary>
    public void ReplacePolylineToLayerPolylineMutable(int index, int pontoIndex, GeoPolyLine2D newPolyline)
    {
        // The first vertex of the replacement polyline is offered as the anchor.
        UpdateReferencePositionIfNull(newPolyline[0]);
        LayerPrimitiveMutables.ReplaceToLayerPolylineMutable(index, pontoIndex, newPolyline);
        UpdateLinesSize();
        InvalidateDrawMapa();
    }

    /// <summary>
    /// Creates or replaces the shape layer (Polygons).
    /// </summary>
    public void CriarOuReemplazarLayerPolygonosMutable(Collection<GeoPolygon2D> geoPoly, Collection<Sensors> sensorValues, LegendWithPaint legendaStrategy, int sensorIndex, int existingIndex, bool isVisible = true)
    {
        // Unlike the other creators, a null collection returns quietly instead of failing in
        // Requires.NotNull.
        if (geoPoly is null) { return; }
        if (geoPoly.Count > 0)
        {
            UpdateReferencePositionIfNull(geoPoly[0][0]);
        }
        // Without sensor values, every polygon gets a Sensors holding one 0f. For example, 3
        // polygons yield 3 entries. Enumerable.Repeat yields the same Sensors instance each time,
        // so all entries share one object.
        LayerPrimitiveMutables.CriarLayerPolygonosMutable(geoPoly, sensorValues ?? [.. Enumerable.Repeat(new Sensors([0f]), geoPoly.Count)], existingIndex, isVisible, legendaStrategy, sensorIndex);
        InvalidateDrawMapa();
    }

    public void AddToLayerPolygonosMutable(int index, GeoPolygon2D[] newPolygons)
    {
        if (newPolygons is null) { return; }
        if (newPolygons.Length == 0) { throw new Exception("Empty list for layer Polygon"); }
        UpdateReferencePositionIfNull(newPolygons[0][0]);
        LayerPrimitiveMutables.AddToLayerPolygonosMutable(index, newPolygons);
        InvalidateDrawMapa();
    }

    public void ReplacePolygonToLayerPolygonMutable(int index, int pontoIndex, GeoPolygon2D newPolygon)
    {
        // The first vertex of the new polygon is the anchor candidate, as in the other replace
        // methods.
        UpdateReferencePositionIfNull(newPolygon[0]);
        LayerPrimitiveMutables.ReplaceToLayerPolygonMutable(index, pontoIndex, newPolygon);
        InvalidateDrawMapa();
    }

    #endregion
    #region Apontamentos
    public void CriarOuReemplazarApontamentoAlarme(ColecaoApontamentoAlarme apontamentoAlarme)
    {
        // A null collection or a null Alarmes list leaves the map unchanged.
        if(apontamentoAlarme?.Alarmes is null) { return; }
        var geometrias = new Collection<Position2D>(apontamentoAlarme.Alarmes.Select(x => x.Geometria).ToArray());
        // Each alarm's sensor values are copied in their listed order, so position k in a Sensors
        // matches the k-th sensor of that alarm.
        var sensoresGeometrias = new Collection<Sensors>(apontamentoAlarme.Alarmes.Select(x => new Sensors([.. x.ColecaoValorSensor.Select(y => y.Valor)])).ToArray());

        // Points equal to Position2D.Empty are skipped when choosing the anchor. If every point is
        // empty, no anchor is set and the layer is still built.
        if(geometrias.Count > 0 && geometrias.Any(x => x != Position2D.Empty))
        {
            UpdateReferencePositionIfNull(geometrias.First(x => x != Position2D.Empty));
            // If a usable point exists but the reference position is still null afterwards, the
            // method returns before any layer is created or registered.
            if (CurrentReferencePosition == null) { return; }
        }
        int sensorIndex = 0;
        if (apontamentoAlarme.Alarmes.Any())
        {
            // Pairs each sensor of the first alarm with its position so the selected sensor's
            // column can be found.
            var sensoresIdentidade = apontamentoAlarme.Alarmes[0].ColecaoValorSensor.Select((x,y) => Tuple.Create(x, y));
            foreach (var sensoresArquitetura in sensoresIdentidade)
            {
                // Picks the position of the sensor whose identity equals the collection's
                // IdentidadeSensor. For example, sensors A, B, C with IdentidadeSensor B give
                // sensorIndex 1. With no match the index stays 0. The first alarm's order is
                // applied to all alarms.
                if (sensoresArquitetura.Item1.IdentidadeSensor != apontamentoAlarme.IdentidadeSensor) { continue; }
                sensorIndex = sensoresArquitetura.Item2; break;
            }
        }
        
        // -1 means this identity has no layer yet, so the next call creates one rather than
        // replacing.
        var indexLayer = IndexApontamentoAlarmeDictionary.GetValueOrDefault(apontamentoAlarme.Identidade, -1);
        // Built as a TipoPonto.Apontamento layer, using the collection's own visibility and legend
        // instead of parameters.
        LayerPrimitiveKdTree.CriarLayerPontosKdTree(geometrias, sensoresGeometrias, true, indexLayer, apontamentoAlarme.Visivel, sensorIndex, apontamentoAlarme.Legenda, TipoPonto.Apontamento);
        if(indexLayer < 0)
        {
            // Records Count - 1, the last position of the alarm layer list. For example, a list
            // that had 2 layers registers the new one at index 2. This holds only if the creation
            // call appended the layer at the end.
            IndexApontamentoAlarmeDictionary.Add(apontamentoAlarme.Identidade, LayerPrimitiveKdTree.LayerPontosKdTreeApontamentoAlarme.Count - 1);
        }

        InvalidateDrawMapa();
    }

    /// <summary>
    /// Adiciona mais múltiplos apontamentos de alarmes para um layer existente.
    /// Este método permite adicionar novos pontos de alarme a um layer já criado.
    /// </summary>
    /// <param name="apontamentosAlarmes">Array de apontamentos de alarmes a serem adicionados</param>
    /// <exception cref="Exception">Lançada quando o layer não é encontrado no dicionário</exception>
    /// <remarks>
    /// <para>
    /// Este método é usado para atualizar pontos de alarme em um layer existente,
    /// permitindo adicionar novos marcadores sem precisar recriar o layer completo.
    /// </para>
    /// <para>
    /// O identificador único do layer é obtido do campo Identidade do alarme.
    /// </para>
    /// </remarks>
    public void AddToApontamentoAlarme(ApontamentoAlarme[] apontamentosAlarmes)
    {
        // A null or empty batch is a no-op, unlike the other append methods, which throw on an
        // empty batch.
        if (apontamentosAlarmes == null || apontamentosAlarmes.Length == 0) { return; }

        // Obtém o índice do layer
        if (!IndexApontamentoAlarmeDictionary.TryGetValue(apontamentosAlarmes[0].Identidade.IdentidadeDispositivoAplicando, out var indexLayer))
        {
            // The layer must first be created by CriarOuReemplazarApontamentoAlarme under the same
            // identity; otherwise nothing is added and this exception is raised.
            throw new Exception("The layer Apontamento Alarme from the dictionary key was not found");
        }

        // Extrai as geometrias (posições) dos alarmes
        var geometrias = new Collection<Position2D>(apontamentosAlarmes.Select(t => t.Geometria).ToArray());
        
        // Extrai os valores dos sensores de cada alarme
        var sensoresGeometrias = new Collection<Sensors>(apontamentosAlarmes.Select(x => new Sensors(x.ColecaoValorSensor.Select(y => y.Valor))).ToArray());

        // Atualiza a posição de referência se necessário, com a primeira posição real, como na criação
        if (geometrias.Any(x => x != Position2D.Empty)) { UpdateReferencePositionIfNull(geometrias.First(x => x != Position2D.Empty)); }
        
        // Adiciona os novos pontos ao layer
        LayerPrimitiveKdTree.AddToLayerApontamentoAlarmeKdTreePontos(indexLayer, geometrias, sensoresGeometrias);
        
        // Redesenha o mapa
        InvalidateDrawMapa();
    }
    #endregion
}
