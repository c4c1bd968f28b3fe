/*
 * Builds or replaces the map layer for continuous readings. Each reading's sections become
 * polygons with their status and the reading's sensor averages, and are sent to a kd-tree polygon
 * layer. The layer index is kept in IndexTelemetriaContinuaDictionary under the collection's
 * Identidade, so a repeat call redraws the same layer.
 */
using System.Collections.ObjectModel;

using Solribex.Apresentacao.Graficos.MapaShape;
using Solribex.Apresentacao.Graficos.MapaShape.Layers.KDTree;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasContinua;

using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Maquina.Cadastro.Mapas.MapaShape;

public partial class MapaComponentMaquina
{
    public void CriarOuReemplazarTelemetriaContinua(ColecaoTelemetriaContinua colecaoTelemetriaContinua)
    {
        // A null collection or null Telemetrias leaves the map untouched, but an empty list still
        // goes on and builds an empty layer.
        if (colecaoTelemetriaContinua?.Telemetrias is null) return;

        Collection<GeoPolygon2D[]> geometrias = new([.. colecaoTelemetriaContinua.Telemetrias
            .Select(t => t.Secoes.Select(y => y.Geometria).ToArray())]);

        Collection<Sensors[]> sensors = new([.. colecaoTelemetriaContinua.Telemetrias
            .Select(x => x.Secoes.Select(_ => new Sensors(x.MediaSensoresSecao.Select(z => z.Valor))).ToArray())]);

        Collection<bool[]> status = new([.. colecaoTelemetriaContinua.Telemetrias
            .Select(x => x.Secoes.Select(y => y.Status).ToArray())]);

        if (geometrias.Count > 0)
        {
            if (geometrias[0].Length != 0)
            {
                // The first point of the first section's outline is offered as the reference
                // position. If the reference is still null after the call, the method stops before
                // any layer is built.
                UpdateReferencePositionIfNull(geometrias[0][0].GeoPolyLine2D.Points[0]);

                if (CurrentReferencePosition == null) return;
            }
        }

        int indiceSensorSelecionado = 0;
        // Stays 0 when there are no readings or no average of the first reading matches
        // IdentidadeSensor.
        if (colecaoTelemetriaContinua.Telemetrias.Any())
        {
            // The index found is the sensor's position among the averages, the values every
            // section draws.
            var lista = colecaoTelemetriaContinua.Telemetrias[0].MediaSensoresSecao
                .Select((a, i) => Tuple.Create(a, i));

            foreach (var item in lista)
            {
                if (item.Item1.IdentidadeSensor != colecaoTelemetriaContinua.IdentidadeSensor) continue;

                indiceSensorSelecionado = item.Item2;
                break;
            }
        }

        // -1 marks an identity that has no layer yet, and the creation call receives it as the
        // layer index.
        int indexLayer = IndexTelemetriaContinuaDictionary.GetValueOrDefault(colecaoTelemetriaContinua.Identidade, -1);

        LayerPrimitiveKdTree.CriarLayerTelemetriaPolygonosKdTree
        (
            geometrias, sensors, status,
            colecaoTelemetriaContinua.Visivel,
            indiceSensorSelecionado,
            colecaoTelemetriaContinua.Legenda,
            indexLayer
        );

        if (indexLayer < 0)
        {
            // Count - 1 takes the last layer in the list as this identity's, which holds only if
            // the creation call appended it.
            IndexTelemetriaContinuaDictionary
            .Add(
                colecaoTelemetriaContinua.Identidade,
                LayerPrimitiveKdTree.LayerPolygonoKdTreeTelemetriaContinua.Count - 1);
        }

        InvalidateDrawMapa();
    }
}
