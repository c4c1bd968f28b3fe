/*
 * Builds and extends map layers for continuous telemetry polygons and for alarm points, and marks
 * flags from alarm records. The CriarOuReemplazar methods register each new layer's position in
 * IndexTelemetriaContinuaDictionary or IndexApontametoAlarmeResumidoDictionary. The AddTo
 * telemetry methods look that position up and throw when it is missing, so the matching create
 * call must run first. Every path that brings geometry seeds the shared reference position from
 * its first point when none is set yet, then asks for a redraw.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Solribex.Apresentacao.Graficos.MapaShape;
using Solribex.Apresentacao.Graficos.MapaShape.Layers.KDTree;
using Solribex.Mathematics.Model.Geographic;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloVeiculo.Alarmes;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarmeResumido;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasContinua;
using Solribex.Maquina.Mensagens.ModuloControlador.Sensores.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.ApontamentosAlarmeResumido.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinua.Dados;
using Solribex.Validation;

namespace Solribex.Maquina.Cadastro.Mapas.MapaShape;

public partial class MapaComponentMaquina : MapaComponent
{
    /// <summary>
    /// Appends a batch to an existing telemetry layer, with one averaged Sensors value per
    /// telemetry rather than one per section.
    /// </summary>
    public void AddToTelemetriaContinua(TelemetriaContinuaGeometria[]? telemetriasContinuas)
    {
        if (telemetriasContinuas is null || telemetriasContinuas.Length == 0)
        {
            return;
        }

        // Only the first element's identity chooses the layer, so the whole batch goes into that
        // single layer. The key must already be in the dictionary under that identity.
        if (!IndexTelemetriaContinuaDictionary.TryGetValue(telemetriasContinuas[0].Identidade.IdentidadeDispositivoAplicando,
                out var index))
        {
            throw new Exception("The layer Telemetria Continua from the dictionary key was not found");
        }

        // These three collections run in parallel, one entry per telemetry: section polygons,
        // averaged sensor values, and section status flags.
        var geometrias = new Collection<GeoPolygon2D[]>(
            telemetriasContinuas.Select(x => x.Secoes.Select(y => y.Geometria).ToArray()).ToArray());
        var sensors = new Collection<Sensors>(telemetriasContinuas
            .Select(x => new Sensors(x.MediaSensoresSecao.Select(y => y.Valor))).ToArray());
        var status = new Collection<bool[]>(
            telemetriasContinuas.Select(x => x.Secoes.Select(y => y.Status).ToArray()).ToArray());

        // The first telemetry needs at least one section whose outline has a point, or this
        // indexing throws before anything is added.
        UpdateReferencePositionIfNull(geometrias[0][0].GeoPolyLine2D.Points[0]);
        LayerPrimitiveKdTree.AddToLayerKdTreePolygonosTelemetria(index, geometrias, sensors, status);

        InvalidateDrawMapa(false);
    }

    /// <summary>
    /// Builds a per-section telemetry layer, or replaces the one already registered under the
    /// collection's identity, and records where a new layer sits.
    /// </summary>
    public void CriarOuReemplazarTelemetriaContinuaPorSecao(ColecaoTelemetriaContinua? colecaoTelemetriaContinuaPorSecao)
    {
        if (colecaoTelemetriaContinuaPorSecao?.Telemetrias is null)
        {
            return;
        }

        // Each section must carry sensor values, otherwise the operation is rejected with the
        // ColecaoValorSensor message.
        Verify.Operation(
            colecaoTelemetriaContinuaPorSecao.Telemetrias.All(x => x.Secoes.All(y => y.ColecaoValorSensor.Any())),
            Assets.Mensagens.ColecaoValorSensor);


        var geometrias = new Collection<GeoPolygon2D[]>(colecaoTelemetriaContinuaPorSecao.Telemetrias
            .Select(t => t.Secoes.Select(y => y.Geometria).ToArray()).ToArray());
        var sensors = new Collection<Sensors[]>(colecaoTelemetriaContinuaPorSecao.Telemetrias
            .Select(x => x.Secoes.Select(y => new Sensors(y.ColecaoValorSensor.Select(z => z.Valor)))
                .ToArray()).ToArray());
        var status = new Collection<bool[]>(colecaoTelemetriaContinuaPorSecao.Telemetrias
            .Select(x => x.Secoes.Select(y => y.Status).ToArray()).ToArray());

        // The reference position is only seeded when there is a first polygon. If it is still null
        // afterwards, the method returns without touching the layers.
        if (geometrias.Count > 0 && geometrias[0].Length > 0)
        {
            UpdateReferencePositionIfNull(geometrias[0][0].GeoPolyLine2D.Points[0]);

            if (CurrentReferencePosition is null)
            {
                return;
            }
        }

        // Stays 0 unless a section of the first telemetry matches the collection's
        // IdentidadeSensor.
        var indexSelecionado = 0;
        if (colecaoTelemetriaContinuaPorSecao.Telemetrias.Any())
        {
            // Pairs each section of the first telemetry with its position, keyed by the section's
            // first sensor value, or by a new ValorSensor when the section has none.
            var enumerableSensors = colecaoTelemetriaContinuaPorSecao.Telemetrias[0].Secoes
                .Select((a, i) =>
                    new Tuple<ValorSensor, int>(
                        a.ColecaoValorSensor.FirstOrDefault() ?? new ValorSensor(),
                        i));


            // The first match wins. With first sensors A, B, C and IdentidadeSensor B,
            // indexSelecionado becomes 1.
            foreach (var item in enumerableSensors)
            {
                if (item.Item1.IdentidadeSensor != colecaoTelemetriaContinuaPorSecao.IdentidadeSensor)
                {
                    continue;
                }

                indexSelecionado = item.Item2;
                break;
            }
        }

        // A result of -1 means no layer exists yet for this identity. Any other value is handed on
        // so that layer is the one reused.
        var indexDictionary =
            IndexTelemetriaContinuaDictionary.GetValueOrDefault(colecaoTelemetriaContinuaPorSecao.Identidade, -1);
        LayerPrimitiveKdTree.CriarLayerTelemetriaPolygonosSecaoKdTree(geometrias, sensors, status,
            colecaoTelemetriaContinuaPorSecao.Visivel, indexSelecionado, colecaoTelemetriaContinuaPorSecao.Legenda,
            indexDictionary);
        // For a new layer, the code takes the last entry of LayerPolygonoKdTreeTelemetriaContinua
        // to be the one just created and stores its index.
        if (indexDictionary < 0)
        {
            IndexTelemetriaContinuaDictionary.Add(colecaoTelemetriaContinuaPorSecao.Identidade,
                LayerPrimitiveKdTree.LayerPolygonoKdTreeTelemetriaContinua.Count - 1);
        }

        InvalidateDrawMapa(false);
    }

    /// <summary>
    /// Works like AddToTelemetriaContinua but keeps a Sensors value for each section, built from
    /// that section's own sensor values.
    /// </summary>
    public void AddToTelemetriaContinuaPorSecao(TelemetriaContinuaGeometria[]? telemetriasContinuas)
    {
        if (telemetriasContinuas is null || telemetriasContinuas.Length == 0)
        {
            return;
        }

        if (!IndexTelemetriaContinuaDictionary.TryGetValue(
                telemetriasContinuas[0].Identidade.IdentidadeDispositivoAplicando,
                out var index))
        {
            throw new Exception("The layer Telemetria Continua from the dictionary key was not found");
        }

        var geometrias = new Collection<GeoPolygon2D[]>(
            telemetriasContinuas.Select(x => x.Secoes.Select(y => y.Geometria).ToArray()).ToArray());
        var sensors = new Collection<Sensors[]>(telemetriasContinuas
            .Select(x => x.Secoes.Select(y => new Sensors(y.ColecaoValorSensor.Select(z => z.Valor)))
                .ToArray()).ToArray());
        var status = new Collection<bool[]>(
            telemetriasContinuas.Select(x => x.Secoes.Select(y => y.Status).ToArray()).ToArray());

        UpdateReferencePositionIfNull(geometrias[0][0].GeoPolyLine2D.Points[0]);
        LayerPrimitiveKdTree.AddToLayerKdTreePolygonosTelemetriaSecao(index, geometrias, sensors, status);

        InvalidateDrawMapa(false);
    }

    /// <summary>
    /// A null collection or null Alarmes list does nothing. Only alarms with the Bandeira identity
    /// become flags, and the rest are skipped.
    /// </summary>
    public void CriarBandeiras(ColecaoApontamentoAlarmeResumido colecaoApontamentoAlarmeResumido)
    {
        if (colecaoApontamentoAlarmeResumido?.Alarmes is null)
        {
            return;
        }


        foreach (var apontamentoAlarmeResumido in colecaoApontamentoAlarmeResumido.Alarmes)
        {
            if (apontamentoAlarmeResumido.Identidade.IdentidadeAlarme != FabricaIdentidadeAlarmeVeiculo.Bandeira)
            {
                continue;
            }

            SetBandeira(apontamentoAlarmeResumido.Geometria);
        }
    }

    /// <summary>
    /// Single-record form of CriarBandeiras, with the same null check and the same Bandeira filter.
    /// </summary>
    public void AddToBandeiras(ApontamentoAlarmeResumido apontamentoAlarmeResumido)
    {
        if (apontamentoAlarmeResumido is null)
        {
            return;
        }

        if (apontamentoAlarmeResumido.Identidade.IdentidadeAlarme == FabricaIdentidadeAlarmeVeiculo.Bandeira)
        {
            SetBandeira(apontamentoAlarmeResumido.Geometria);
        }
    }

    /// <summary>
    /// Builds or replaces a flag-type point layer, with one point and one legend message per alarm,
    /// in the same order.
    /// </summary>
    public void CriarOuReemplazarApontamentoAlarmeResumido(
        ColecaoApontamentoAlarmeResumido colecaoApontamentoAlarmeResumido)
    {
        if (colecaoApontamentoAlarmeResumido?.Alarmes is null)
        {
            return;
        }

        var apontamentos = colecaoApontamentoAlarmeResumido.Alarmes.Select(x => x.Geometria).ToCollection();

        var mensagensLegenda = colecaoApontamentoAlarmeResumido.Alarmes.Select(x => x.MensagemLegenda).ToCollection();

        // Empty positions never seed the reference. When every point is empty, the reference is
        // left as it is and the layer is still built.
        if (apontamentos.Count > 0 && apontamentos.Any(position2D => position2D != Position2D.Empty))
        {
            UpdateReferencePositionIfNull(apontamentos.First(position2D => position2D != Position2D.Empty));

            if (CurrentReferencePosition is null)
            {
                return;
            }
        }

        // Gives -1 when this identity has no layer yet, the same convention as the telemetry
        // dictionary.
        var index =
            IndexApontametoAlarmeResumidoDictionary.GetValueOrDefault(
                colecaoApontamentoAlarmeResumido.Identidade, -1);

        LayerPrimitiveKdTree.CriarLayerPontosKdTree(
            apontamentos,
                mensagensLegenda,
            true, index, colecaoApontamentoAlarmeResumido.Visivel, 0, legenda: colecaoApontamentoAlarmeResumido.Legenda,
            tipoPonto: TipoPonto.Bandeira);
        // A new point layer is taken to be the last one in
        // LayerPontosKdTreeApontamentoAlarmeResumido, and that index is stored for later calls.
        if (index < 0)
        {
            IndexApontametoAlarmeResumidoDictionary.Add(colecaoApontamentoAlarmeResumido.Identidade,
                LayerPrimitiveKdTree.LayerPontosKdTreeApontamentoAlarmeResumido.Count - 1);
        }

        InvalidateDrawMapa(false);
    }
}
