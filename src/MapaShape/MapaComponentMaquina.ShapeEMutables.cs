/*
 * Exposes map-component operations that change how primitive layers are styled, shown, emptied or
 * trimmed, and then request a redraw. Calls on the kd-tree layers go through LayerPrimitiveKdTree.
 * Calls on the mutable point, polyline and polygon layers go through LayerPrimitiveMutables, or,
 * for legend and sensor column, set properties on the layer object itself. Every public method
 * here calls InvalidateDrawMapa(false) only after the layer change, so the redraw request is
 * issued once the layer already holds its new value.
 */
using System.Collections.Immutable;
using Solribex.Apresentacao.Graficos.MapaShape;
using Solribex.Apresentacao.Graficos.MapaShape.Layers.Mutable;
using Solribex.Maquina.Mensagens.ModuloOperacao.ApontamentosAlarme.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.ApontamentosAlarmeResumido.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDeTrabalho.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinua.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinuaResumida.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitente.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitenteResumida.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontual.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontualResumida.Dados;
using Solribex.Mathematics.Model.Drawing;
using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Maquina.Cadastro.Mapas.MapaShape;

public partial class MapaComponentMaquina : MapaComponent
{
    #region LayerKdTree

    #region shape

    /// <summary>
    /// The index goes unchanged to the point-specific setter of LayerPrimitiveKdTree, so the same
    /// number passed to the line or polygon variant below reaches a different setter.
    /// </summary>
    public void SetNewLegendaInformacaoShapePonto(int index, LegendWithPaint newLegenda)
    {
        LayerPrimitiveKdTree.SetSpecificLegendToShapePontoLayer(index, newLegenda);
        InvalidateDrawMapa(false);
    }

    public void SetNewLegendaInformacaoShapeLinha(int index, LegendWithPaint newLegenda)
    {
        LayerPrimitiveKdTree.SetSpecificLegendToShapeLinhaLayer(index, newLegenda);
        InvalidateDrawMapa(false);

    }

    public void SetNewLegendaInformacaoShapePolygono(int index, LegendWithPaint newLegenda)
    {
        LayerPrimitiveKdTree.SetSpecificLegendToShapePolygonLayer(index, newLegenda);
        InvalidateDrawMapa(false);

    }

    #endregion

    /// <summary>
    /// Hands sensorIndex to the kd-tree point layer at index through LayerPrimitiveKdTree. Neither
    /// argument is checked here, so any range handling rests with the callee.
    /// </summary>
    public void SetNewColunaInformacaoShapePonto(int index, int sensorIndex)
    {
        LayerPrimitiveKdTree.SetSpecificSensorIndexToShapePontoLayer(index, sensorIndex);
        InvalidateDrawMapa(false);

    }

    /// <summary>
    /// Mirrors the point version for the kd-tree line layers, with the same order of update then
    /// redraw.
    /// </summary>
    public void SetColunaInformacaoShapeLinha(int index, int sensorIndex)
    {
        LayerPrimitiveKdTree.SetSpecificSensorIndexToShapeLinhaLayer(index, sensorIndex);
        InvalidateDrawMapa(false);

    }

    public void SetColunaInformacaoShapePolygono(int index, int sensorIndex)
    {
        LayerPrimitiveKdTree.SetSpecificSensorIndexToShapePolygonLayer(index, sensorIndex);
        InvalidateDrawMapa(false);

    }
    #endregion

    #region LayerMutable

    #region Clear

    /// <summary>
    /// The three ClearAll methods act on a whole primitive kind in the mutable collection and take
    /// no index, unlike the ClearSpecific methods further down.
    /// </summary>
    public void ClearAllLayersPontosPrimitivesMutable()
    {
        LayerPrimitiveMutables.ClearPontosPrimitives();
        InvalidateDrawMapa(false);

    }

    public void ClearAllLayersPolyLinePrimitivesMutable()
    {
        LayerPrimitiveMutables.ClearPolyLinePrimitives();
        InvalidateDrawMapa(false);

    }

    public void ClearAllLayersPolygonoPrimitivesMutable()
    {
        LayerPrimitiveMutables.ClearPolygonosPrimitives();
        InvalidateDrawMapa(false);

    }

    /// <summary>
    /// Clears the mutable point layer at index by forwarding to
    /// LayerPrimitiveMutables.ClearSpecificLayerPontosMutable. It is distinct from
    /// ClearSpecificLayerPontosMutablePontos below, which forwards to a differently named method,
    /// so callers must pick the one they mean.
    /// </summary>
    public void ClearSpecificLayerPontosMutable(int index)
    {
        LayerPrimitiveMutables.ClearSpecificLayerPontosMutable(index);
        InvalidateDrawMapa(false);

    }

    public void ClearSpecificLayerPolylineMutable(int index)
    {
        LayerPrimitiveMutables.ClearSpecificLayerPolylineMutable(index);
        InvalidateDrawMapa(false);

    }

    public void ClearSpecificLayerPolygonMutable(int index)
    {
        LayerPrimitiveMutables.ClearSpecificLayerPolygonMutable(index);
        InvalidateDrawMapa(false);

    }

    /// <summary>
    /// Forwards the same layer index to
    /// LayerPrimitiveMutables.ClearSpecificLayerPontosMutablePontos. The polyline and polygon
    /// methods that follow pair up the same way with their own callees.
    /// </summary>
    public void ClearSpecificLayerPontosMutablePontos(int index)
    {
        LayerPrimitiveMutables.ClearSpecificLayerPontosMutablePontos(index);
        InvalidateDrawMapa(false);

    }

    public void ClearSpecificLayerPolylineMutablePolyline(int index)
    {
        LayerPrimitiveMutables.ClearSpecificLayerPolylineMutablePolyline(index);
        InvalidateDrawMapa(false);

    }

    public void ClearSpecificLayerPolygonMutablePolygon(int index)
    {
        LayerPrimitiveMutables.ClearSpecificLayerPolygonMutablePolygon(index);
        InvalidateDrawMapa(false);

    }

    #endregion

    #region Remove

    /// <summary>
    /// Takes two indexes. layerIndex picks the mutable point layer and indexPonto the point inside
    /// it, and both are passed through as given.
    /// </summary>
    public void RemoveSpecificPontoInLayerPontosMutable(int layerIndex, int indexPonto)
    {
        LayerPrimitiveMutables.RemoveSpecificPontoInLayerPontosMutable(layerIndex, indexPonto);
        InvalidateDrawMapa(false);

    }

    public void RemoveSpecificPolylineInLayerPolylineMutable(int layerIndex, int indexPolyline)
    {
        LayerPrimitiveMutables.RemoveSpecificPolylineInLayerPolylineMutable(layerIndex, indexPolyline);
        InvalidateDrawMapa(false);

    }

    public void RemoveSpecificPolygonInLayerPolygonMutable(int layerIndex, int indexPolygon)
    {
        LayerPrimitiveMutables.RemoveSpecificPolygonInLayerPolygonMutable(layerIndex, indexPolygon);
        InvalidateDrawMapa(false);

    }

    #endregion

    #region Show

    /// <summary>
    /// isVisible is passed unchanged, so true shows and false hides the pontual layer at index. The
    /// redraw follows so the toggle appears on the map.
    /// </summary>
    public void ShowHideSpecificLayerPontualMutable(int index, bool isVisible)
    {
        LayerPrimitiveMutables.ShowHideSpecificLayerPontual(index, isVisible);
        InvalidateDrawMapa(false);
    }

    public void ShowHideSpecificLayerPolylineMutable(int index, bool isVisible)
    {
        LayerPrimitiveMutables.ShowHideSpecificLayerPolyline(index, isVisible);
        InvalidateDrawMapa(false);
    }

    public void ShowHideSpecificLayerPolygonoMutable(int index, bool isVisible)
    {
        LayerPrimitiveMutables.ShowHideSpecificLayerPolygono(index, isVisible);
        InvalidateDrawMapa(false);
    }

    #endregion

    #region shape

    /// <summary>
    /// Unlike the kd-tree legend setters, the mutable ones skip LayerPrimitiveMutables methods and
    /// write LegendaStrategy straight onto the list entry. The cast needs the entry at index to be
    /// a LayerMutableShapes. An entry of any other type makes the cast throw InvalidCastException,
    /// and the redraw call is then not reached.
    /// </summary>
    public void SetNewLegendaInformacaoShapePontoMutable(int index, LegendWithPaint newLegenda)
    {
        ((LayerMutableShapes)LayerPrimitiveMutables.LayerPontosListMutable[index]).LegendaStrategy = newLegenda;
        InvalidateDrawMapa(false);

    }

    /// <summary>
    /// Same direct write, but it reads from LayerPolyLineListMutable, so index counts polyline
    /// layers.
    /// </summary>
    public void SetNewLegendaInformacaoShapeLinhaMutable(int index, LegendWithPaint newLegenda)
    {
        ((LayerMutableShapes)LayerPrimitiveMutables.LayerPolyLineListMutable[index]).LegendaStrategy = newLegenda;
        InvalidateDrawMapa(false);

    }

    /// <summary>
    /// Reads from LayerPolygonoListMutable, so index here counts polygon layers.
    /// </summary>
    public void SetNewLegendaInformacaoShapePolygonoMutable(int index, LegendWithPaint newLegenda)
    {
        ((LayerMutableShapes)LayerPrimitiveMutables.LayerPolygonoListMutable[index]).LegendaStrategy = newLegenda;
        InvalidateDrawMapa(false);

    }

    /// <summary>
    /// Assigns SensorIndex the same way, by reading LayerPontosListMutable[index], casting it to
    /// LayerMutableShapes and setting the property. The point list must therefore hold a shape
    /// layer at that position.
    /// </summary>
    public void SetColunaInformacaoShapePontoMutable(int index, int sensorIndex)
    {
        ((LayerMutableShapes)LayerPrimitiveMutables.LayerPontosListMutable[index]).SensorIndex = sensorIndex;
        InvalidateDrawMapa(false);

    }

    public void SetColunaInformacaoShapeLinhaMutable(int index, int sensorIndex)
    {
        ((LayerMutableShapes)LayerPrimitiveMutables.LayerPolyLineListMutable[index]).SensorIndex = sensorIndex;
        InvalidateDrawMapa(false);

    }

    /// <summary>
    /// Writes SensorIndex on the polygon list entry. The cast and the order of redraw match the
    /// point and line versions above.
    /// </summary>
    public void SetColunaInformacaoShapePolygonoMutable(int index, int sensorIndex)
    {
        ((LayerMutableShapes)LayerPrimitiveMutables.LayerPolygonoListMutable[index]).SensorIndex = sensorIndex;
        InvalidateDrawMapa(false);

    }

    #endregion

    #endregion
}
