/*
 * Draws intermittent readings as polylines on a kd-tree layer.
 * CriarOuReemplazarTelemetriaIntermitente builds or rebuilds the whole layer and records its index
 * under the collection's Identidade. AddToTelemetriaIntermitente then appends readings to that
 * layer, found by the first reading's IdentidadeDispositivoAplicando, so the create call must come
 * first for that key.
 */
using System.Collections.ObjectModel;

using Solribex.Apresentacao.Graficos.MapaShape;
using Solribex.Apresentacao.Graficos.MapaShape.Layers.KDTree;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasIntermitente;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitente.Dados;
using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Maquina.Cadastro.Mapas.MapaShape;

public partial class MapaComponentMaquina
{
    public void CriarOuReemplazarTelemetriaIntermitente(ColecaoTelemetriaIntermitente colecaoTelemetriaIntermitente)
    {
        if (colecaoTelemetriaIntermitente?.Telemetrias is null) return;

        Collection<GeoPolyLine2D> geometrias = new(
            [.. colecaoTelemetriaIntermitente.Telemetrias.Select(t => t.Geometria.ToPolyline())]);

        // There is one Sensors per reading, with values in ColecaoValorSensor order, the same
        // order the selected-sensor index below counts in.
        Collection<Sensors> sensors = new([.. colecaoTelemetriaIntermitente.Telemetrias.Select(x => new Sensors(x.ColecaoValorSensor.Select(y => y.Valor)))]);

        if (geometrias.Count > 0)
        {
            // geometrias[0][0] is the first point of the first polyline. If the reference position
            // is still null after the call, nothing is drawn.
            UpdateReferencePositionIfNull(geometrias[0][0]);
            if (CurrentReferencePosition == null) return;
        }

        int indiceSensorSelecionado = 0;
        // For example, if the first reading's values are for sensors A, B and C and
        // IdentidadeSensor is B, the index is 1. With no match it stays 0.
        if (colecaoTelemetriaIntermitente.Telemetrias.Any())
        {
            var lista = colecaoTelemetriaIntermitente.Telemetrias[0].ColecaoValorSensor
                .Select((a, i) => Tuple.Create(a, i));

            foreach (var item in lista)
            {
                if (item.Item1.IdentidadeSensor != colecaoTelemetriaIntermitente.IdentidadeSensor) continue;

                indiceSensorSelecionado = item.Item2;
                break;
            }
        }

        int indexLayer = IndexTelemetriaIntermitenteDictionary.GetValueOrDefault(colecaoTelemetriaIntermitente.Identidade, -1);

        LayerPrimitiveKdTree.CriarLayerPolyLineKdTree
        (
            geometrias, sensors, true,
            indexLayer,
            colecaoTelemetriaIntermitente.Visivel,
            indiceSensorSelecionado,
            colecaoTelemetriaIntermitente.Legenda,
            TipoLinha.Linear
        );

        // Only a new identity is recorded, at the last position of the layer list. An existing
        // identity keeps its index.
        if (indexLayer < 0) IndexTelemetriaIntermitenteDictionary
                .Add(
                    colecaoTelemetriaIntermitente.Identidade,
                    LayerPrimitiveKdTree.LayerPolyLineKdTreeTelemetriaIntermitente.Count - 1);

        InvalidateDrawMapa();
    }

    public void AddToTelemetriaIntermitente(TelemetriaIntermitente[] telemetriasIntermitente)
    {
        if (telemetriasIntermitente is null || telemetriasIntermitente.Length == 0) 
            return;

        // The whole batch goes to the layer of the first reading's device identity, and the method
        // throws if no layer was registered for it.
        if (!IndexTelemetriaIntermitenteDictionary
            .TryGetValue(telemetriasIntermitente[0].Identidade.IdentidadeDispositivoAplicando, out var indexLayer))
        {
            throw new Exception("The layer Telemetria Intermitente from the dictionary key was not found");
        }

        Collection<GeoPolyLine2D> geometrias = new(
            [.. telemetriasIntermitente.Select(t => t.Geometria.ToPolyline())]);

        Collection<Sensors> sensors = new([.. telemetriasIntermitente.Select(x => new Sensors(x.ColecaoValorSensor.Select(y => y.Valor)))]);

        // Unlike the create method, this method does not return when the reference position stays
        // null.
        UpdateReferencePositionIfNull(geometrias[0][0]);
        LayerPrimitiveKdTree.AddToLayerTelemetriaPolylineKdTree(indexLayer, geometrias, sensors);

        InvalidateDrawMapa();
    }
}
