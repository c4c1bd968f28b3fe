namespace Solribex.Maquina.Cadastro.Mapas.MapaShape;

using System;
using System.Collections.Generic;
using System.Linq;
using Solribex.Apresentacao.Graficos.MapaShape;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasContinua;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasContinuaResumida;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasIntermitenteResumida;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosAplicando.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.Sensores.Dados;
using Solribex.Validation;

/// <summary>
/// Shape Component
/// </summary>
public partial class MapaComponentMaquina : MapaComponent
{
    #region Métodos Públicos

    /// <summary>
    /// Sets the new sensor index related with telemetria intermitente resumida to be drawn.
    /// </summary>
    /// <param name="colecaoTelemetriasIntermitenteResumida">The colecao telemetrias intermitente resumida<see cref="ColecaoTelemetriaIntermitenteResumida"/></param>
    /// <param name="index">The index<see cref="int"/></param>
    public void SetNewSensorIndexTelemetriaIntermitenteResumida(ColecaoTelemetriaIntermitenteResumida colecaoTelemetriasIntermitenteResumida, int index)
    {
        Requires.NotNull(colecaoTelemetriasIntermitenteResumida);

        // Zero is the fallback when the collection is empty or no sensor matches IdentidadeSensor,
        // so the layer then shows the first sensor rather than failing.
        int newSensorIndex = 0;

        if (colecaoTelemetriasIntermitenteResumida.Telemetrias.Any())
        {
            // Sensor positions are taken from the first telemetry only; this assumes every
            // telemetry in the collection lists its sensors in the same order, otherwise the layer
            // would draw the wrong reading for later entries.
            IEnumerable<Tuple<ValorSensor, int>> valoresSensores = colecaoTelemetriasIntermitenteResumida.Telemetrias[0].ColecaoValorSensor.Select((a, i) => new Tuple<ValorSensor, int>(a, i));

            foreach (Tuple<ValorSensor, int> item in valoresSensores)
            {
                // Only the first match counts; if the same sensor identity appears twice, the
                // later position is never chosen.
                if (item.Item1.IdentidadeSensor != colecaoTelemetriasIntermitenteResumida.IdentidadeSensor)
                {
                    continue;
                }

                newSensorIndex = item.Item2;
                break;
            }
        }

        // The layer is updated before the redraw request so the next draw already uses the new
        // sensor position.
        LayerPrimitiveKdTree.SetSpecificSensorIndexToTelemetriaIntermitenteResumidaLayer(index, newSensorIndex);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Sets the new sensor index related with telemetria continua to be drawn.
    /// </summary>
    /// <param name="colecaoTelemetriasContinua">The colecao telemetrias continua<see cref="ColecaoTelemetriaContinua"/></param>
    /// <param name="index">The index<see cref="int"/></param>
    public void SetNewSensorIndexTelemetriaContinua(ColecaoTelemetriaContinua colecaoTelemetriasContinua, int index)
    {
        Requires.NotNull(colecaoTelemetriasContinua);

        int newSensorIndex = 0;

        if (colecaoTelemetriasContinua.Telemetrias.Any())
        {
            // The legend mode decides where the sensor is looked up: with LegendaSecao set, each
            // section of the last telemetry contributes its first sensor value (a default
            // ValorSensor when the section has none), otherwise the section averages are used.
            // Either way the position found is the index passed to the layer, so it must match the
            // order the layer draws in.
            IEnumerable<Tuple<ValorSensor, int>> valoresSensores = colecaoTelemetriasContinua.LegendaSecao ?
                colecaoTelemetriasContinua.Telemetrias[colecaoTelemetriasContinua.Telemetrias.Count - 1].Secoes.Select((a, i) => new Tuple<ValorSensor, int>(a.ColecaoValorSensor.Any() ? a.ColecaoValorSensor.First() : new ValorSensor(), i)) :
                colecaoTelemetriasContinua.Telemetrias[colecaoTelemetriasContinua.Telemetrias.Count - 1].MediaSensoresSecao.Select((a, i) => new Tuple<ValorSensor, int>(a, i));

            foreach (Tuple<ValorSensor, int> item in valoresSensores)
            {
                // A section that had no readings carries a default ValorSensor, which only matches
                // here if IdentidadeSensor equals that default identity; its position would then
                // be chosen.
                if (item.Item1.IdentidadeSensor != colecaoTelemetriasContinua.IdentidadeSensor)
                {
                    continue;
                }

                newSensorIndex = item.Item2;
                break;
            }
        }

        LayerPrimitiveKdTree.SetSpecificSensorIndexToTelemetriaContinuaLayer(index, newSensorIndex);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Sets the new sensor index telemetria continua resumida to be drawn.
    /// </summary>
    /// <param name="colecaoTelemetriasContinuaResumida">The colecao telemetrias continua resumida<see cref="ColecaoTelemetriaContinuaResumida"/></param>
    /// <param name="index">The index<see cref="int"/></param>
    public void SetNewSensorIndexTelemetriaContinuaResumida(ColecaoTelemetriaContinuaResumida colecaoTelemetriasContinuaResumida, int index)
    {
        Requires.NotNull(colecaoTelemetriasContinuaResumida);

        int newSensorIndex = 0;

        if (colecaoTelemetriasContinuaResumida.Telemetrias.Any())
        {
            // As in the intermitente overload, the first telemetry fixes the sensor order, and a
            // collection with no telemetries falls back to position zero.
            IEnumerable<Tuple<ValorSensor, int>> valoresSensores = colecaoTelemetriasContinuaResumida.Telemetrias[0].MediaSensoresSecao.Select((a, i) => new Tuple<ValorSensor, int>(a, i));

            foreach (Tuple<ValorSensor, int> item in valoresSensores)
            {
                if (item.Item1.IdentidadeSensor != colecaoTelemetriasContinuaResumida.IdentidadeSensor)
                {
                    continue;
                }

                newSensorIndex = item.Item2;
                break;
            }
        }

        LayerPrimitiveKdTree.SetSpecificSensorIndexToTelemetriaContinuaResumidaLayer(index, newSensorIndex);
        this.InvalidateDrawMapa();
    }
    #endregion

    #region ClearLayerPrimitives

    /// <summary>
    /// Clears the primitives of the selected shape points layer.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    public void ClearSpecificLayerPontosKdTreeShapePontos(int index)
    {
        // Shape layers keep no identity dictionary here, so clearing goes straight to the layer;
        // every clear and show/hide call below ends with a redraw request.
        LayerPrimitiveKdTree.ClearSpecificLayerPontosKdTreeShapePontos(index);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears all layer points kd tree shape pontos.
    /// </summary>
    public void ClearAllLayerPontosKdTreeShapePontos()
    {
        LayerPrimitiveKdTree.ClearAllLayerPontosKdTreeShapePontos();
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears the primitives of the selected shape line layer.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    public void ClearSpecificLayerLinhasKdTreeShapeLinha(int index)
    {
        // This wraps the layer method ClearSpecificLayerPontosKdTreeShapeLinha, which is the one
        // that clears the chosen shape line layer.
        LayerPrimitiveKdTree.ClearSpecificLayerPontosKdTreeShapeLinha(index);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears all layer kd tree shape linha.
    /// </summary>
    public void ClearAllLayerPontosKdTreeShapeLinha()
    {
        LayerPrimitiveKdTree.ClearAllLayerPontosKdTreeShapeLinha();
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears the primitives of the selected shape polygon layer.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    public void ClearSpecificLayerPolygonKdTreeShapePolygon(int index)
    {
        LayerPrimitiveKdTree.ClearSpecificLayerPolygonKdTreeShapePolygon(index);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears All Layer Polygons Kd Tree Shape Polygon.
    /// </summary>
    public void ClearAllLayerPolygonsKdTreeShapePolygon()
    {
        LayerPrimitiveKdTree.ClearAllLayerPolygonsKdTreeShapePolygon();
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Sets the clear selected points array primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    public void ClearSpecificLayerPontosKdTreeShapePontosArray(int index)
    {
        LayerPrimitiveKdTree.ClearSpecificLayerPontosKdTreeShapePontosArray(index);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears all layer points kd tree shape pontos array.
    /// </summary>
    public void ClearAllLayerPontosKdTreeShapePontosArray()
    {
        LayerPrimitiveKdTree.ClearAllLayerPontosKdTreeShapePontosArray();
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears the selected polyline array primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    public void ClearSpecificLayerPolylineKdTreeShapePolylineArray(int index)
    {
        LayerPrimitiveKdTree.ClearSpecificLayerPolylineKdTreeShapePolylineArray(index);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears All Layers PolyLine Kd Tree Shape PolyLine Array.
    /// </summary>
    public void ClearAllLayerPolylineKdTreeShapePolylineArray()
    {
        LayerPrimitiveKdTree.ClearAllLayerPolylineKdTreeShapePolylineArray();
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears the selected polygon array primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    public void ClearSpecificLayerPolygonKdTreeShapePolygonArray(int index)
    {
        LayerPrimitiveKdTree.ClearSpecificLayerPolygonKdTreeShapePolygonArray(index);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears All Layers Polygon Kd Tree Shape Polygon Array.
    /// </summary>
    public void ClearAllLayerPolygonKdTreeShapePolygonArray()
    {
        LayerPrimitiveKdTree.ClearAllLayerPolygonKdTreeShapePolygonArray();
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears the selected apontamento alarme primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    public void ClearSpecificLayerPontosKdTreeApontamentoAlarme(int index)
    {
        // The dictionary maps a device identity to its layer index, so the key is found by
        // scanning values; if two devices shared an index, only the first found is removed.
        IdentidadeDispositivoAplicando? key = IndexApontamentoAlarmeDictionary.FirstOrDefault(x => x.Value == index).Key;
        // The index dictionary and the layer must stay in step: an index with no entry throws
        // before the layer is touched, so neither side changes and no redraw happens.
        if (key == null || IndexApontamentoAlarmeDictionary.Remove(key) == false)
        {
            // This throw also covers an index that was already cleared, so clearing the same index
            // twice fails on the second call.
            throw new Exception("Unable to remove selected Apontamento Alarme Index");
        }

        LayerPrimitiveKdTree.ClearSpecificLayerPontosKdTreeApontamentoAlarme(index);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears all apontamento alarme primitives.
    /// </summary>
    public void ClearAllLayerPontosKdTreeApontamentoAlarme()
    {
        // The dictionary is emptied before the layer so that no identity keeps pointing at an
        // index whose primitives are gone.
        IndexApontamentoAlarmeDictionary.Clear();
        LayerPrimitiveKdTree.ClearAllLayerPontosKdTreeApontamentoAlarme();
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears the selected telemetria pontual primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    public void ClearSpecificLayerPontosKdTreeTelemetriaPontual(int index)
    {
        // Same rule as for alarms: the dictionary entry must exist and be removed before the layer
        // is cleared, otherwise an exception is thrown and nothing changes.
        IdentidadeDispositivoAplicando? key = IndexTelemetriaPontualDictionary.FirstOrDefault(x => x.Value == index).Key;
        if (key == null || IndexTelemetriaPontualDictionary.Remove(key) == false)
        {
            throw new Exception("Unable to remove selected Telemetria Pontual Index");
        }

        LayerPrimitiveKdTree.ClearSpecificLayerPontosKdTreeTelemetriaPontual(index);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears all telemetria pontual primitives.
    /// </summary>
    public void ClearAllLayerPontosKdTreeTelemetriaPontual()
    {
        IndexTelemetriaPontualDictionary.Clear();
        LayerPrimitiveKdTree.ClearAllLayerPontosKdTreeTelemetriaPontual();
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears the selected telemetria intermitente primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    public void ClearSpecificLayerPolylinesKdTreeTelemetriaIntermitente(int index)
    {
        // Same rule as for alarms: a missing or already removed index throws and leaves the layer
        // as it was.
        IdentidadeDispositivoAplicando? key = IndexTelemetriaIntermitenteDictionary.FirstOrDefault(x => x.Value == index).Key;
        if (key == null || IndexTelemetriaIntermitenteDictionary.Remove(key) == false)
        {
            throw new Exception("Unable to remove selected Telemetria Intermitente Index");
        }

        LayerPrimitiveKdTree.ClearSpecificLayerPolylinesKdTreeTelemetriaIntermitente(index);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears all telemetria intermitente primitives.
    /// </summary>
    public void ClearAllLayerPolylinesKdTreeTelemetriaIntermitente()
    {
        IndexTelemetriaIntermitenteDictionary.Clear();
        LayerPrimitiveKdTree.ClearAllLayerPolylinesKdTreeTelemetriaIntermitente();
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears the selected telemetria continua primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    public void ClearSpecificLayerPolygonKdTreeTelemetriaContinua(int index)
    {
        // Same rule as for alarms: the dictionary entry is removed first, and a failure throws
        // before the layer is cleared.
        IdentidadeDispositivoAplicando? key = IndexTelemetriaContinuaDictionary.FirstOrDefault(x => x.Value == index).Key;
        if (key == null || IndexTelemetriaContinuaDictionary.Remove(key) == false)
        {
            throw new Exception("Unable to remove selected Telemetria Continua Index");
        }

        LayerPrimitiveKdTree.ClearSpecificLayerPolygonKdTreeTelemetriaContinua(index);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears all telemetria continua primitives.
    /// </summary>
    public void ClearAllLayerPolygonKdTreeTelemetriaContinua()
    {
        IndexTelemetriaContinuaDictionary.Clear();
        LayerPrimitiveKdTree.ClearAllLayerPolygonKdTreeTelemetriaContinua();
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears the selected apontamento alarme resumido primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    public void ClearSpecificLayerPontosKdTreeApontamentoAlarmeResumido(int index)
    {
        // The dictionary named IndexApontametoAlarmeResumidoDictionary holds the resumido alarm
        // indices; the same remove-then-clear rule applies.
        IdentidadeDispositivoAplicando? key = IndexApontametoAlarmeResumidoDictionary.FirstOrDefault(x => x.Value == index).Key;
        if (key == null || IndexApontametoAlarmeResumidoDictionary.Remove(key) == false)
        {
            throw new Exception("Unable to remove selected Apontamento Alarme Resumido Index");
        }

        LayerPrimitiveKdTree.ClearSpecificLayerPontosKdTreeApontamentoAlarmeResumido(index);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears all apontamento alarme resumido primitives.
    /// </summary>
    public void ClearAllLayerPontosKdTreeApontamentoAlarmeResumido()
    {
        IndexApontametoAlarmeResumidoDictionary.Clear();
        LayerPrimitiveKdTree.ClearAllLayerPontosKdTreeApontamentoAlarmeResumido();
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears the selected telemetria pontual resumida primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    public void ClearSpecificLayerPontosKdTreeTelemetriaPontualResumida(int index)
    {
        // Same rule as for alarms: no entry for the index means an exception and no change to the
        // layer.
        IdentidadeDispositivoAplicando? key = IndexTelemetriaPontualResumidoDictionary.FirstOrDefault(x => x.Value == index).Key;
        if (key == null || IndexTelemetriaPontualResumidoDictionary.Remove(key) == false)
        {
            throw new Exception("Unable to remove selected Telemetria Pontual Resumida Index");
        }

        LayerPrimitiveKdTree.ClearSpecificLayerPontosKdTreeTelemetriaPontualResumida(index);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears all telemetria pontual resumida primitives.
    /// </summary>
    public void ClearAllLayerPontosKdTreeTelemetriaPontualResumida()
    {
        IndexTelemetriaPontualResumidoDictionary.Clear();
        LayerPrimitiveKdTree.ClearAllLayerPontosKdTreeTelemetriaPontualResumida();
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears the selected telemetria intermitente resumida primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    public void ClearSpecificLayerPolylineKdTreeTelemetriaIntermitenteResumida(int index)
    {
        // Same rule as for alarms: the dictionary entry must be removed before the polyline layer
        // is cleared.
        IdentidadeDispositivoAplicando? key = IndexTelemetriaIntermitenteResumidoDictionary.FirstOrDefault(x => x.Value == index).Key;
        if (key == null || IndexTelemetriaIntermitenteResumidoDictionary.Remove(key) == false)
        {
            throw new Exception("Unable to remove selected Telemetria Intermitente Resumida Index");
        }

        LayerPrimitiveKdTree.ClearSpecificLayerPolylineKdTreeTelemetriaIntermitenteResumida(index);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears all telemetria intermitente resumida primitives.
    /// </summary>
    public void ClearAllLayerPolylineKdTreeTelemetriaIntermitenteResumida()
    {
        IndexTelemetriaIntermitenteResumidoDictionary.Clear();
        LayerPrimitiveKdTree.ClearAllLayerPolylineKdTreeTelemetriaIntermitenteResumida();
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears the selected telemetria continua resumida primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    public void ClearSpecificLayerPolygonKdTreeTelemetriaContinuaResumida(int index)
    {
        // Same rule as for alarms: the dictionary entry must be removed before the polygon layer
        // is cleared.
        IdentidadeDispositivoAplicando? key = IndexTelemetriaContinuaResumidoDictionary.FirstOrDefault(x => x.Value == index).Key;
        if (key == null || IndexTelemetriaContinuaResumidoDictionary.Remove(key) == false)
        {
            throw new Exception("Unable to remove selected Telemetria Continua Resumida Index");
        }

        LayerPrimitiveKdTree.ClearSpecificLayerPolygonKdTreeTelemetriaContinuaResumida(index);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears all telemetria continua resumida primitives.
    /// </summary>
    public void ClearAllLayerPolygonKdTreeTelemetriaContinuaResumida()
    {
        IndexTelemetriaContinuaResumidoDictionary.Clear();
        LayerPrimitiveKdTree.ClearAllLayerPolygonKdTreeTelemetriaContinuaResumida();
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears the selected polygons array primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    public void ClearSpecificPolygonsArrayPrimitives(int index)
    {
        // Calls the same layer method as ClearSpecificLayerPolygonKdTreeShapePolygonArray, so both
        // public methods clear the same polygon array layer.
        LayerPrimitiveKdTree.ClearSpecificLayerPolygonKdTreeShapePolygonArray(index);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Clears The Layer containing all the the Primitives of the Polygons Array.
    /// </summary>
    public void ClearAllPolygonArrayPrimitives()
    {
        // Calls the same layer method as ClearAllLayerPolygonKdTreeShapePolygonArray.
        LayerPrimitiveKdTree.ClearAllLayerPolygonKdTreeShapePolygonArray();
        this.InvalidateDrawMapa();
    }

    #endregion

    #region ShowHideLayerPrimitives

    /// <summary>
    /// Sets the show/hide selected primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    /// <param name="isVisible">The isVisible<see cref="bool"/></param>
    public void ShowHideSpecificLayerTelemetriaPontual(int index, bool isVisible)
    {
        // Show/hide only changes visibility; the identity dictionaries are left alone, so a hidden
        // layer keeps its index and can be shown again.
        LayerPrimitiveKdTree.ShowHideSpecificLayerTelemetriaPontual(index, isVisible);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Sets the show/hide selected primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    /// <param name="isVisible">The isVisible<see cref="bool"/></param>
    public void ShowHideSpecificLayerApontamentoAlarme(int index, bool isVisible)
    {
        LayerPrimitiveKdTree.ShowHideSpecificLayerApontamentoAlarme(index, isVisible);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Sets the show/hide selected primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    /// <param name="isVisible">The isVisible<see cref="bool"/></param>
    public void ShowHideSpecificLayerApontamentoAlarmeResumido(int index, bool isVisible)
    {
        LayerPrimitiveKdTree.ShowHideSpecificLayerApontamentoAlarmeResumido(index, isVisible);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Sets the show/hide selected primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    /// <param name="isVisible">The isVisible<see cref="bool"/></param>
    public void ShowHideSpecificLayerShapePontos(int index, bool isVisible)
    {
        LayerPrimitiveKdTree.ShowHideSpecificLayerShapePontos(index, isVisible);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Sets the show/hide selected primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    /// <param name="isVisible">The isVisible<see cref="bool"/></param>
    public void ShowHideSpecificLayerTelemetriaIntermitente(int index, bool isVisible)
    {
        // The layer method for this one is ShowHideSpecificTelemetriaIntermitente, without the
        // word Layer in its name.
        LayerPrimitiveKdTree.ShowHideSpecificTelemetriaIntermitente(index, isVisible);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Sets the show/hide selected primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    /// <param name="isVisible">The isVisible<see cref="bool"/></param>
    public void ShowHideSpecificLayerShapeLinha(int index, bool isVisible)
    {
        LayerPrimitiveKdTree.ShowHideSpecificLayerShapeLinha(index, isVisible);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Sets the show/hide selected primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    /// <param name="isVisible">The isVisible<see cref="bool"/></param>
    public void ShowHideSpecificLayerTelemetriaContinua(int index, bool isVisible)
    {
        LayerPrimitiveKdTree.ShowHideSpecificLayerTelemetriaContinua(index, isVisible);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Sets the show/hide selected primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    /// <param name="isVisible">The isVisible<see cref="bool"/></param>
    public void ShowHideSpecificLayerTelemetriaContinuaResumida(int index, bool isVisible)
    {
        LayerPrimitiveKdTree.ShowHideSpecificLayerTelemetriaContinuaResumida(index, isVisible);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Sets the show/hide selected primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    /// <param name="isVisible">The isVisible<see cref="bool"/></param>
    public void ShowHideSpecificLayerShapePolygon(int index, bool isVisible)
    {
        LayerPrimitiveKdTree.ShowHideSpecificLayerShapePolygon(index, isVisible);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Sets the show/hide selected primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    /// <param name="isVisible">The isVisible<see cref="bool"/></param>
    public void ShowHideSpecificLayerTelementriaPontualResumida(int index, bool isVisible)
    {
        // The method name keeps the layer's spelling Telementria so that it matches
        // ShowHideSpecificLayerTelementriaPontualResumida on the layer.
        LayerPrimitiveKdTree.ShowHideSpecificLayerTelementriaPontualResumida(index, isVisible);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Sets the show/hide selected primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    /// <param name="isVisible">The isVisible<see cref="bool"/></param>
    public void ShowHideSpecificShapePontosArray(int index, bool isVisible)
    {
        LayerPrimitiveKdTree.ShowHideSpecificShapePontosArray(index, isVisible);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Sets the show/hide selected primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    /// <param name="isVisible">The isVisible<see cref="bool"/></param>
    public void ShowHideSpecificLayerTelemetriaIntermitenteResumida(int index, bool isVisible)
    {
        LayerPrimitiveKdTree.ShowHideSpecificTelemetriaIntermitenteResumida(index, isVisible);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Sets the show/hide selected primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    /// <param name="isVisible">The isVisible<see cref="bool"/></param>
    public void ShowHideSpecificShapePolylineArray(int index, bool isVisible)
    {
        LayerPrimitiveKdTree.ShowHideSpecificShapePolylineArray(index, isVisible);
        this.InvalidateDrawMapa();
    }

    /// <summary>
    /// Sets the show/hide selected primitives.
    /// </summary>
    /// <param name="index">The index<see cref="int"/></param>
    /// <param name="isVisible">The isVisible<see cref="bool"/></param>
    public void ShowHideSpecificColecaoPolygonArray(int index, bool isVisible)
    {
        // The public name says ColecaoPolygonArray, but the call goes to the shape polygon array
        // layer.
        LayerPrimitiveKdTree.ShowHideSpecificShapePolygonArray(index, isVisible);
        this.InvalidateDrawMapa();
    }

    #endregion
}
