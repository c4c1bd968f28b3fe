/*
 * Feeds summarized machine messages (alarm points, point telemetry and intermittent telemetry)
 * into k-d tree layers of the map component, then asks for a redraw without the argument true. The
 * two create methods build or replace a layer and store its position in the layer list under the
 * collection's identity. The add methods look up a layer position by the first message's
 * applying-device identity and throw when no entry exists, so for telemetry the create call for
 * that key must run first. Every path pairs the geometry of the i-th message with a Sensors built
 * from its values, and may fix the reference position once from the first geometry.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Solribex.Apresentacao.Graficos.MapaShape;
using Solribex.Apresentacao.Graficos.MapaShape.Layers.KDTree;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasIntermitenteResumida;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasPontualResumida;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosAplicando.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.Sensores.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.ApontamentosAlarmeResumido.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitenteResumida.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontualResumida.Dados;
using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Maquina.Cadastro.Mapas.MapaShape
{
    public partial class MapaComponentMaquina : MapaComponent
    {
        /// <summary>
        /// Appends alarm points to an existing layer. Only the first element's device identity
        /// selects the layer, so all elements are added to that one layer whatever their own
        /// identity.
        /// </summary>
        public void AddToApontamentoAlarmeResumido(ApontamentoAlarmeResumido[] apontamentoAlarmesResumido)
        {
            if (apontamentoAlarmesResumido == null || apontamentoAlarmesResumido.Length == 0)
                return;

            if (!IndexApontametoAlarmeResumidoDictionary.TryGetValue(apontamentoAlarmesResumido[0].Identidade.IdentidadeDispositivoAplicando, out var index))
            {
                throw new Exception("The layer Apontamento Alarme Resumido from the dictionary key was not found");
            }

            Collection<Position2D> pontos = new(apontamentoAlarmesResumido.Select(t => t.Geometria).ToArray());

            // Each alarm has a single value, so each Sensors holds one entry and sensors[i] stays
            // aligned with pontos[i].
            Collection<Sensors> sensors = new(apontamentoAlarmesResumido.Select(x => new Sensors(new[] { x.Valor })).ToArray());

            // Only the first real point can set the reference position, and only while none is set
            // yet; empty positions are skipped as in the create path.
            if (pontos.Any(position2D => position2D != Position2D.Empty))
                UpdateReferencePositionIfNull(pontos.First(position2D => position2D != Position2D.Empty));

            // The stored index is passed straight through, so a stale dictionary entry reaches the
            // wrong or a missing layer.
            LayerPrimitiveKdTree.AddToLayerApontamentoAlarmeResumidoKdTreePontos(index, pontos, sensors);

            InvalidateDrawMapa(false);
        }

        /// <summary>
        /// Builds a point layer for the collection, or rebuilds the one already registered under
        /// its identity. A null collection or a null Telemetrias list does nothing, and an empty
        /// list still creates a layer.
        /// </summary>
        public void CriarOuReemplazarTelemetriaPontualResumida(ColecaoTelemetriaPontualResumida? colecaoTelemetriasPontualResumida)
        {
            if (colecaoTelemetriasPontualResumida?.Telemetrias == null)
                return;

            // Each telemetry becomes one array of positions, and its Sensors keeps every sensor
            // value in list order.
            Collection<Position2D[]> pontos = new(colecaoTelemetriasPontualResumida.Telemetrias.Select(t => t.Geometria.ToArray()).ToArray());

            Collection<Sensors> sensors = new(colecaoTelemetriasPontualResumida.Telemetrias
                                                                               .Select(x => new Sensors(x.ColecaoValorSensor
                                                                                                         .Select(y => y.Valor)))
                                                                               .ToArray());

            // The reference position can only come from the first point of the first telemetry. If
            // it is still null afterwards, the method returns before a layer is created or
            // indexed, so nothing is drawn until a reference exists.
            if (pontos.Count != 0)
            {
                UpdateReferencePositionIfNull(pontos[0][0]);

                if (CurrentReferencePosition == null)
                {
                    return;
                }
            }

            // Chooses the sensor column the layer displays: the position, in the first telemetry's
            // value list, of the value whose sensor matches the collection's IdentidadeSensor. For
            // example, values for sensors A, B, C with IdentidadeSensor B give 1. With no match,
            // the first column, 0, is used.
            int indexSeries = 0;

            if (colecaoTelemetriasPontualResumida.Telemetrias.Any())
            {
                var indexes = colecaoTelemetriasPontualResumida.Telemetrias[0].ColecaoValorSensor
                                                                                            .Select((a, i) => new Tuple<ValorSensor, int>(a, i));

                foreach (var serie in indexes)
                {
                    if (serie.Item1.IdentidadeSensor != colecaoTelemetriasPontualResumida.IdentidadeSensor)
                        continue;

                    indexSeries = serie.Item2;
                    break;
                }
            }

            // -1 marks an identity with no layer yet and is handed to the layer builder as the
            // target index.
            var index = IndexTelemetriaPontualResumidoDictionary.GetValueOrDefault(colecaoTelemetriasPontualResumida.Identidade, -1);

            LayerPrimitiveKdTree.CriarLayerKdTreePontosArray(pontos,
                                                             sensors,
                                                             true,
                                                             colecaoTelemetriasPontualResumida.Visivel,
                                                             indexSeries,
                                                             colecaoTelemetriasPontualResumida.Legenda,
                                                             index,
                                                             TipoPontoArray.PontualLinha);

            // For a new identity the created layer is taken to be the last one in the list. With 3
            // layers after creation, 2 is stored, and later adds and replaces use that index.
            if (index < 0)
            {
                IndexTelemetriaPontualResumidoDictionary.Add(colecaoTelemetriasPontualResumida.Identidade, LayerPrimitiveKdTree.LayerPontosArrayKdTreeTelemetriaPontualResumida.Count - 1);
            }

            InvalidateDrawMapa(false);
        }

        /// <summary>
        /// Appends point telemetry to the layer registered for the first element's device identity,
        /// throwing if that identity was never registered.
        /// </summary>
        public void AddToTelemetriaPontualResumida(TelemetriaPontualResumida[] telemetriasPontualResumida)
        {
            if (telemetriasPontualResumida == null || telemetriasPontualResumida.Length == 0)
                return;

            if (!IndexTelemetriaPontualResumidoDictionary.TryGetValue(telemetriasPontualResumida[0].Identidade.IdentidadeDispositivoAplicando, out var index))
            {
                throw new Exception("The layer Telemetria Pontual Resumida from the dictionary key was not found");
            }

            Collection<Position2D[]> pontos = new(telemetriasPontualResumida.Select(t => t.Geometria.ToArray()).ToArray());

            Collection<Sensors> sensors = new(telemetriasPontualResumida.Select(x => new Sensors(x.ColecaoValorSensor.Select(y => y.Valor))).ToArray());

            // Unlike the create path, the result is not checked here: the points are added even if
            // no reference position could be set.
            UpdateReferencePositionIfNull(pontos[0][0]);

            LayerPrimitiveKdTree.AddToLayerKdTreeTelemetriaPontualResumida(index, pontos, sensors);

            InvalidateDrawMapa(false);
        }

        /// <summary>
        /// Same flow as the point-telemetry create, but each telemetry's geometry elements are
        /// converted to polylines, and the layer is registered in the intermittent dictionary.
        /// </summary>
        public void CriarOuReemplazarTelemetriaIntermitenteResumida(ColecaoTelemetriaIntermitenteResumida? colecaoTelemetriasIntermitenteResumida)
        {
            if (colecaoTelemetriasIntermitenteResumida?.Telemetrias == null)
                return;

            Collection<GeoPolyLine2D[]> polylines = new(colecaoTelemetriasIntermitenteResumida.Telemetrias
                                                                               .Select(t => t.Geometria.Select(p => p.ToPolyline()).ToArray())
                                                                               .ToArray());

            Collection<Sensors> sensors = new(colecaoTelemetriasIntermitenteResumida.Telemetrias
                                                                               .Select(x => new Sensors(x.ColecaoValorSensor
                                                                                                         .Select(y => y.Valor)))
                                                                               .ToArray());

            if (polylines.Count != 0)
            {
                // The reference candidate is the first point of the first polyline of the first
                // telemetry. A null result after the update again stops creation and registration.
                UpdateReferencePositionIfNull(polylines[0][0].Points[0]);

                if (CurrentReferencePosition == null)
                {
                    return;
                }
            }

            int indexSeries = 0;

            // The column search matches on the first telemetry only. Later telemetries are assumed
            // to list their sensor values in the same order.
            if (colecaoTelemetriasIntermitenteResumida.Telemetrias.Any())
            {
                var indexes = colecaoTelemetriasIntermitenteResumida.Telemetrias[0].ColecaoValorSensor
                                                                                            .Select((a, i) => new Tuple<ValorSensor, int>(a, i));

                foreach (var serie in indexes)
                {
                    if (serie.Item1.IdentidadeSensor != colecaoTelemetriasIntermitenteResumida.IdentidadeSensor)
                        continue;

                    indexSeries = serie.Item2;
                    break;
                }
            }

            // A missing identity yields -1, and the new layer's position is then read from
            // LayerPolylineArrayKdTreeTelemetriaIntermitenteResumida.
            var index = IndexTelemetriaIntermitenteResumidoDictionary.GetValueOrDefault(colecaoTelemetriasIntermitenteResumida.Identidade, -1);

            LayerPrimitiveKdTree.CriarLayerKdTreePolylineArray(polylines,
                                                               sensors,
                                                               true,
                                                               colecaoTelemetriasIntermitenteResumida.Visivel,
                                                               indexSeries,
                                                               colecaoTelemetriasIntermitenteResumida.Legenda,
                                                               index,
                                                               TipoLinhaArray.Intermitente);

            if (index < 0)
            {
                IndexTelemetriaIntermitenteResumidoDictionary.Add(colecaoTelemetriasIntermitenteResumida.Identidade, LayerPrimitiveKdTree.LayerPolylineArrayKdTreeTelemetriaIntermitenteResumida.Count - 1);
            }

            InvalidateDrawMapa(false);
        }

        /// <summary>
        /// Appends intermittent telemetry polylines to the layer whose index the create method
        /// stored under the device identity of the first element.
        /// </summary>
        public void AddTelemetriaIntermitenteResumida(TelemetriaIntermitenteResumida[] telemetriaIntermitenteResumida)
        {
            if (telemetriaIntermitenteResumida == null || telemetriaIntermitenteResumida.Length == 0)
                return;

            if (!IndexTelemetriaIntermitenteResumidoDictionary.TryGetValue(telemetriaIntermitenteResumida[0].Identidade.IdentidadeDispositivoAplicando, out var index))
            {
                throw new Exception("The layer Telemetria Intermitente Resumida from the dictionary key was not found");
            }

            // Each message yields an array of polylines, one per geometry element, which stays
            // aligned with its Sensors entry.
            Collection<GeoPolyLine2D[]> polylines = new(telemetriaIntermitenteResumida
                                                        .Select(t => t.Geometria
                                                                      .Select(p => p.ToPolyline()).ToArray())
                                                        .ToArray());

            Collection<Sensors> sensors = new(telemetriaIntermitenteResumida.Select(x => new Sensors(x.ColecaoValorSensor.Select(y => y.Valor))).ToArray());

            // Indexes the polyline directly for its first point, the same point the create path
            // reads through Points[0].
            UpdateReferencePositionIfNull(polylines[0][0][0]);

            LayerPrimitiveKdTree.AddToLayerTelemetriaKdTreePolylineArray(index, polylines, sensors);

            // Every path that changes a layer ends here, so the map redraws after each create,
            // replace or append.
            InvalidateDrawMapa(false);
        }
    }
}
