/*
 * Tests the map's shape layers, which are reached by their place in the layer lists rather than
 * through a dictionary. Points, polylines and polygons each have a kd-tree layer, an array layer
 * whose primitives come in groups, and a mutable layer whose primitives can be replaced or removed
 * one by one. Each test builds a fresh map, creates layer 0, adds primitives, sets the info column
 * and legend, hides the layer and then clears it. The asserts check primitives, values, sensor
 * index, legend, visibility and the reference position, and the refused inputs leave no layer
 * behind.
 */
using Solribex.Apresentacao.Graficos.MapaShape;
using static Solribex.Maquina.Cadastro.Mapas.Tests.Dados;

namespace Solribex.Maquina.Cadastro.Mapas.Tests;

public class ShapeTests
{
    /// <summary>
    /// Wraps one primitive's sensor values; every Create call pairs its primitives with these one
    /// to one.
    /// </summary>
    private static Sensors S(params float[] valores) => new(valores);

    [Fact]
    public void ShapePontosLayerIsCreatedAddedToRecolouredHiddenAndCleared()
    {
        var mapa = NovoMapa();
        var outra = NovaLegenda();

        // Two points with two value sets; the last argument -1 creates the layer, which lands at
        // index 0.
        mapa.CriarOuReemplazarLayerShapePontosKdTree([P(0), P(1)], [S(1, 2), S(3, 4)], NovaLegenda(), 0, -1);
        mapa.AddToLayerKdTreePontos(0, [P(2)]);
        // Column 1 is expected to become SensorIndex 1.
        mapa.SetNewColunaInformacaoShapePonto(0, 1);
        mapa.SetNewLegendaInformacaoShapePonto(0, outra);
        mapa.ShowHideSpecificLayerShapePontos(0, false);

        var camada = Assert.Single(mapa.LayerPrimitiveKdTree.LayerPontosKdTreeShape);
        Assert.Equal([P(0), P(1), P(2)], camada.Primitives);
        // Values[1][1] is the second value of the second point, the 4 in S(3, 4); the point added
        // at 559 brought no values.
        Assert.Equal(4f, camada.Values[1][1]);
        Assert.Equal(1, camada.SensorIndex);
        Assert.Same(outra, camada.LegendaStrategy);
        Assert.False(camada.Visivel);
        // P(0), the first point at creation, anchors the map.
        Assert.Equal(P(0), mapa.CurrentReferencePosition);

        // A specific clear keeps the layer at index 0 and empties only its primitives, while
        // ClearAll removes the layers themselves.
        mapa.ClearSpecificLayerPontosKdTreeShapePontos(0);
        Assert.Empty(mapa.LayerPrimitiveKdTree.LayerPontosKdTreeShape[0].Primitives);
        mapa.ClearAllLayerPontosKdTreeShapePontos();
        Assert.Empty(mapa.LayerPrimitiveKdTree.LayerPontosKdTreeShape);
    }

    [Fact]
    public void ShapeLinhaLayerIsCreatedAddedToRecolouredHiddenAndCleared()
    {
        var mapa = NovoMapa();
        var outra = NovaLegenda();

        // One line with one value set; the addition below comes without values.
        mapa.CriarOuReemplazarLayerShapePolyLineKdTree([Linha(0)], [S(1, 2)], NovaLegenda(), 0, -1);
        mapa.AddToLayerKdTreePolyline(0, [Linha(5)]);
        mapa.SetColunaInformacaoShapeLinha(0, 1);
        mapa.SetNewLegendaInformacaoShapeLinha(0, outra);
        mapa.ShowHideSpecificLayerShapeLinha(0, false);

        var camada = Assert.Single(mapa.LayerPrimitiveKdTree.LayerPolyLineKdTreeShape);
        // Primitives[1] is the added Linha(5), whose first point is P(5).
        Assert.Equal(P(5), camada.Primitives[1][0]);
        Assert.Equal(1, camada.SensorIndex);
        Assert.Same(outra, camada.LegendaStrategy);
        Assert.False(camada.Visivel);
        Assert.Equal(P(0), mapa.CurrentReferencePosition);

        mapa.ClearSpecificLayerLinhasKdTreeShapeLinha(0);
        Assert.Empty(mapa.LayerPrimitiveKdTree.LayerPolyLineKdTreeShape[0].Primitives);
        mapa.ClearAllLayerPontosKdTreeShapeLinha();
        Assert.Empty(mapa.LayerPrimitiveKdTree.LayerPolyLineKdTreeShape);
    }

    [Fact]
    public void ShapePolygonLayerIsCreatedReplacedAddedToRecolouredHiddenAndCleared()
    {
        var mapa = NovoMapa();
        var outra = NovaLegenda();

        // The first call creates layer 0; the second, with last argument 0, is expected to replace
        // that layer rather than add another, so only Poligono(3) with value 7 survives.
        mapa.CriarOuReemplazarLayerShapePolygonosKdTree([Poligono(0)], [S(1)], NovaLegenda(), 0, -1);
        mapa.CriarOuReemplazarLayerShapePolygonosKdTree([Poligono(3)], [S(7)], NovaLegenda(), 0, 0);
        mapa.AddToLayerKdTreePolygonos(0, [Poligono(6)]);
        mapa.SetColunaInformacaoShapePolygono(0, 2);
        mapa.SetNewLegendaInformacaoShapePolygono(0, outra);
        mapa.ShowHideSpecificLayerShapePolygon(0, false);

        var camada = Assert.Single(mapa.LayerPrimitiveKdTree.LayerPolygonoKdTreeShape);
        // The replaced layer holds Poligono(3) plus the added Poligono(6), told apart by their
        // first vertices.
        Assert.Equal([P(3), P(6)], camada.Primitives.Select(p => p[0]));
        Assert.Equal(7f, Assert.Single(camada.Values)[0]);
        // Column 2 is accepted although each value set holds a single value.
        Assert.Equal(2, camada.SensorIndex);
        Assert.Same(outra, camada.LegendaStrategy);
        Assert.False(camada.Visivel);

        mapa.ClearSpecificLayerPolygonKdTreeShapePolygon(0);
        Assert.Empty(mapa.LayerPrimitiveKdTree.LayerPolygonoKdTreeShape[0].Primitives);
        mapa.ClearAllLayerPolygonsKdTreeShapePolygon();
        Assert.Empty(mapa.LayerPrimitiveKdTree.LayerPolygonoKdTreeShape);
    }

    [Fact]
    public void ShapeLayersRefuseUnpairedValuesAndEmptyAdditions()
    {
        var mapa = NovoMapa();

        // One point with no value set is expected to throw InvalidOperationException with a
        // non-empty message; the line and polygon layers refuse the same mismatch.
        var erro = Assert.Throws<InvalidOperationException>(() => mapa.CriarOuReemplazarLayerShapePontosKdTree([P(0)], [], NovaLegenda(), 0, -1));
        Assert.False(string.IsNullOrWhiteSpace(erro.Message));
        Assert.Throws<InvalidOperationException>(() => mapa.CriarOuReemplazarLayerShapePolyLineKdTree([Linha(0)], [], NovaLegenda(), 0, -1));
        Assert.Throws<InvalidOperationException>(() => mapa.CriarOuReemplazarLayerShapePolygonosKdTree([Poligono(0)], [], NovaLegenda(), 0, -1));
        // Null primitives are expected to throw ArgumentNullException.
        Assert.Throws<ArgumentNullException>(() => mapa.CriarOuReemplazarLayerShapePontosKdTree(null!, [], NovaLegenda(), 0, -1));
        // The refused calls leave no layer behind and no reference position.
        Assert.Empty(mapa.LayerPrimitiveKdTree.LayerPontosKdTreeShape);
        Assert.Null(mapa.CurrentReferencePosition);

        // Empty lists are accepted and create an empty layer 0.
        mapa.CriarOuReemplazarLayerShapePontosKdTree([], [], NovaLegenda(), 0, -1);
        // Adding null is expected to pass with no error, while adding an empty list is expected to
        // throw exactly Exception; either way nothing is added and the map keeps no reference.
        mapa.AddToLayerKdTreePontos(0, null!);
        Assert.Throws<Exception>(() => mapa.AddToLayerKdTreePontos(0, []));
        Assert.Empty(mapa.LayerPrimitiveKdTree.LayerPontosKdTreeShape[0].Primitives);
        Assert.Null(mapa.CurrentReferencePosition);
    }

    [Fact]
    public void ShapeArrayLayersAreCreatedAddedToHiddenAndCleared()
    {
        var mapa = NovoMapa();
        var kdTree = mapa.LayerPrimitiveKdTree;

        // Each inner array is one group: the point layer starts with a group of two points and
        // then gets a group of one, so the group sizes are 2 and 1.
        mapa.CriarOuReemplazarLayerShapePontosArrayKdTree([[P(0), P(1)]], [S(1)], NovaLegenda(), true, -1);
        mapa.AddToLayerKdTreePontosArray(0, [[P(2)]], 1f);
        mapa.CriarOuReemplazarLayerPolylineArrayKdTree([[Linha(3)]], [S(2)], NovaLegenda(), true, -1);
        // The polyline layer gets a second group holding two lines, so its group sizes are 1 and
        // 2.
        mapa.AddToLayerKdTreePolylineArray(0, [[Linha(4), Linha(5)]]);
        mapa.CriarOuReemplazarLayerPolygonArrayKdTree([[Poligono(6)]], [S(3)], NovaLegenda(), false, -1);
        mapa.AddToLayerKdTreePolygonArray(0, [[Poligono(7)]]);
        mapa.ShowHideSpecificShapePontosArray(0, false);
        mapa.ShowHideSpecificShapePolylineArray(0, false);
        mapa.ShowHideSpecificColecaoPolygonArray(0, true);

        Assert.Equal([2, 1], kdTree.LayerPontosArrayKdTreeShape[0].Primitives.Select(a => a.Length));
        Assert.Equal([1, 2], kdTree.LayerPolylineArrayKdTreeShape[0].Primitives.Select(a => a.Length));
        // Primitives[1][0][0] means second group, first polygon, first vertex: P(7).
        Assert.Equal(P(7), kdTree.LayerPolygonArrayKdTreeShape[0].Primitives[1][0][0]);
        // The point and polyline layers were hidden and the polygon layer was shown, so visibility
        // reads false, false, true.
        Assert.Equal([false, false, true], new[] { kdTree.LayerPontosArrayKdTreeShape[0].Visivel, kdTree.LayerPolylineArrayKdTreeShape[0].Visivel, kdTree.LayerPolygonArrayKdTreeShape[0].Visivel });
        Assert.Equal(P(0), mapa.CurrentReferencePosition);

        // Clearing one layer of each kind empties its groups, while ClearAll removes the layers
        // from their lists.
        mapa.ClearSpecificLayerPontosKdTreeShapePontosArray(0);
        mapa.ClearSpecificLayerPolylineKdTreeShapePolylineArray(0);
        mapa.ClearSpecificPolygonsArrayPrimitives(0);
        Assert.Empty(kdTree.LayerPontosArrayKdTreeShape[0].Primitives);
        Assert.Empty(kdTree.LayerPolylineArrayKdTreeShape[0].Primitives);
        Assert.Empty(kdTree.LayerPolygonArrayKdTreeShape[0].Primitives);

        mapa.ClearAllLayerPontosKdTreeShapePontosArray();
        mapa.ClearAllLayerPolylineKdTreeShapePolylineArray();
        mapa.ClearAllPolygonArrayPrimitives();
        Assert.Empty(kdTree.LayerPontosArrayKdTreeShape);
        Assert.Empty(kdTree.LayerPolylineArrayKdTreeShape);
        Assert.Empty(kdTree.LayerPolygonArrayKdTreeShape);
    }

    [Fact]
    public void MutableLayersAreCreatedEditedRecolouredHiddenAndCleared()
    {
        var mapa = NovoMapa();
        var mutables = mapa.LayerPrimitiveMutables;
        var outra = NovaLegenda();

        // Points and values are paired, so edits to the points move their values with them.
        mapa.CriarOuReemplazarLayerPontosMutable([P(0), P(1)], [S(1), S(2)], NovaLegenda(), 0, -1);
        mapa.AddToLayerPontosMutable(0, [P(2)]);
        // Replacing index 1 and then removing index 0 turns P(0), P(1), P(2) into P(1)→P(9) and
        // then P(9), P(2); the value sets [1], [2] lose the first and leave [2].
        mapa.ReplacePontoToLayerPontosMutable(0, 1, P(9));
        mapa.RemoveSpecificPontoInLayerPontosMutable(0, 0);
        mapa.SetNewLegendaInformacaoShapePontoMutable(0, outra);
        mapa.SetColunaInformacaoShapePontoMutable(0, 1);
        mapa.ShowHideSpecificLayerPontualMutable(0, false);
        Assert.Equal([P(9), P(2)], mutables.LayerPontosListMutable[0].Primitives);
        Assert.Equal(2f, Assert.Single(mutables.LayerPontosListMutable[0].Values)[0]);
        Assert.Equal((outra, 1, false), (mutables.LayerPontosListMutable[0].LegendaStrategy, mutables.LayerPontosListMutable[0].SensorIndex, mutables.LayerPontosListMutable[0].Visivel));

        mapa.CriarOuReemplazarLayerPolyLineMutable([Linha(0)], [S(1)], NovaLegenda(), 0, -1);
        mapa.AddToLayerPolylineMutable(0, [Linha(1)]);
        // Replacing index 0 with Linha(8) and then removing the added line at index 1 leaves a
        // single line starting at P(8).
        mapa.ReplacePolylineToLayerPolylineMutable(0, 0, Linha(8));
        mapa.RemoveSpecificPolylineInLayerPolylineMutable(0, 1);
        mapa.SetNewLegendaInformacaoShapeLinhaMutable(0, outra);
        mapa.SetColunaInformacaoShapeLinhaMutable(0, 1);
        mapa.ShowHideSpecificLayerPolylineMutable(0, false);
        Assert.Equal(P(8), Assert.Single(mutables.LayerPolyLineListMutable[0].Primitives)[0]);
        Assert.Equal((outra, 1, false), (mutables.LayerPolyLineListMutable[0].LegendaStrategy, mutables.LayerPolyLineListMutable[0].SensorIndex, mutables.LayerPolyLineListMutable[0].Visivel));

        // Null values are passed here; the test still expects one value entry, holding 0, after
        // the edits below.
        mapa.CriarOuReemplazarLayerPolygonosMutable([Poligono(0), Poligono(1)], null!, NovaLegenda(), 0, -1);
        mapa.AddToLayerPolygonosMutable(0, [Poligono(2)]);
        // Index 2 is the polygon added just above; after removing index 0 the layer holds
        // Poligono(1) and Poligono(7).
        mapa.ReplacePolygonToLayerPolygonMutable(0, 2, Poligono(7));
        mapa.RemoveSpecificPolygonInLayerPolygonMutable(0, 0);
        mapa.SetNewLegendaInformacaoShapePolygonoMutable(0, outra);
        mapa.SetColunaInformacaoShapePolygonoMutable(0, 1);
        mapa.ShowHideSpecificLayerPolygonoMutable(0, false);
        Assert.Equal([P(1), P(7)], mutables.LayerPolygonoListMutable[0].Primitives.Select(p => p[0]));
        Assert.Equal(0f, Assert.Single(mutables.LayerPolygonoListMutable[0].Values)[0]);
        Assert.Equal((outra, 1, false), (mutables.LayerPolygonoListMutable[0].LegendaStrategy, mutables.LayerPolygonoListMutable[0].SensorIndex, mutables.LayerPolygonoListMutable[0].Visivel));
        // Only the first mutable point set anchored the map; later layers leave P(0) in place.
        Assert.Equal(P(0), mapa.CurrentReferencePosition);

        // A specific clear of the point layer keeps its legend, and ClearAll for polylines still
        // leaves layer 0 in the list.
        mapa.ClearSpecificLayerPontosMutablePontos(0);
        mapa.ClearAllLayersPolyLinePrimitivesMutable();
        mapa.ClearSpecificLayerPolygonMutable(0);
        Assert.Empty(mutables.LayerPontosListMutable[0].Primitives);
        Assert.Same(outra, mutables.LayerPontosListMutable[0].LegendaStrategy);
        Assert.Empty(mutables.LayerPolyLineListMutable[0].Primitives);
        Assert.Empty(mutables.LayerPolygonoListMutable[0].Primitives);
        // Clearing the polygon layer, unlike clearing the point layer, is expected to reset its
        // legend to null, its sensor index to 0 and its visibility to true.
        Assert.Equal((null, 0, true), (mutables.LayerPolygonoListMutable[0].LegendaStrategy, mutables.LayerPolygonoListMutable[0].SensorIndex, mutables.LayerPolygonoListMutable[0].Visivel));
    }
}
