/*
 * Draws point readings on a kd-tree layer. CriarOuReemplazarTelemetriaPontoal builds or rebuilds
 * the layer for a collection and records its index in IndexTelemetriaPontualDictionary.
 * AddToTelemetriaPontoal appends further readings to a layer registered that way.
 */
using System.Collections.ObjectModel;

using Solribex.Apresentacao.Graficos.MapaShape;
using Solribex.Apresentacao.Graficos.MapaShape.Layers.KDTree;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasPontual;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontual.Dados;
using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Maquina.Cadastro.Mapas.MapaShape;

public partial class MapaComponentMaquina
{
    public void CriarOuReemplazarTelemetriaPontoal(ColecaoTelemetriaPontual colecaoTelemetriasPontual)
    {
        if (colecaoTelemetriasPontual?.Telemetrias is null) return;

        var geometrias = new Collection<Position2D>([.. colecaoTelemetriasPontual.Telemetrias.Select(t => t.Geometria)]);

        var sensors = new Collection<Sensors>([.. colecaoTelemetriasPontual.Telemetrias.Select(x => new Sensors(x.ColecaoValorSensor.Select(y => y.Valor)))]);

        if (geometrias.Count > 0)
        {
            // The first point is offered as the reference position. If the reference is still null
            // after the call, the method stops before the layer is touched.
            UpdateReferencePositionIfNull(geometrias[0]);

            if (CurrentReferencePosition == null) return;
        }

        var indiceSensorSelecionado = 0;
        if (colecaoTelemetriasPontual.Telemetrias.Any())
        {
            var lista = colecaoTelemetriasPontual.Telemetrias[0].ColecaoValorSensor
                .Select((a, i) => Tuple.Create(a, i));

            foreach (var item in lista)
            {
                if (item.Item1.IdentidadeSensor != colecaoTelemetriasPontual.IdentidadeSensor) continue;

                indiceSensorSelecionado = item.Item2;
                break;
            }
        }

        // This is -1 when the Identidade has no layer yet, and the creation call receives it as
        // the layer index.
        var indexLayer = IndexTelemetriaPontualDictionary.GetValueOrDefault(colecaoTelemetriasPontual.Identidade, -1);

        LayerPrimitiveKdTree.CriarLayerPontosKdTree
        (
            geometrias, sensors, true,
            indexLayer,
            colecaoTelemetriasPontual.Visivel,
            indiceSensorSelecionado,
            colecaoTelemetriasPontual.Legenda
        );

        // A new identity is stored at Count - 1 of the point-layer list, which relies on the
        // creation call having appended its layer.
        if (indexLayer < 0)
        {
            IndexTelemetriaPontualDictionary
            .Add(
                colecaoTelemetriasPontual.Identidade,
                LayerPrimitiveKdTree.LayerPontosKdTreeTelemetriaPontual.Count - 1);
        }

        InvalidateDrawMapa();
    }

    public void AddToTelemetriaPontoal(TelemetriaPontual[] telemetriasPontual)
    {
        if (telemetriasPontual is null || telemetriasPontual.Length == 0)
            return;

        // The lookup needs a layer already registered under the first reading's
        // IdentidadeDispositivoAplicando, otherwise the method throws. All readings in the array
        // go to that one layer.
        if (!IndexTelemetriaPontualDictionary
            .TryGetValue(telemetriasPontual[0].Identidade.IdentidadeDispositivoAplicando, out var indexLayer))
        {
            throw new Exception("The layer Telemetria Pontual from the dictionary key was not found");
        }

        var geometrias = new Collection<Position2D>([.. telemetriasPontual.Select(t => t.Geometria)]);

        var sensors = new Collection<Sensors>([.. telemetriasPontual.Select(x => new Sensors(x.ColecaoValorSensor.Select(y => y.Valor)))]);

        // The first new point is offered as the reference position, but no null check follows as
        // it does in the create method.
        UpdateReferencePositionIfNull(geometrias[0]);

        LayerPrimitiveKdTree.AddToLayerTelemetriaKdTreePontos(indexLayer, geometrias, sensors);

        InvalidateDrawMapa();
    }
}
