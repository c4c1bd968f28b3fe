/*
 * Tests the map's two alarm layers: the full one, whose records carry sensor values, and the
 * summarised one, whose records carry a message and one value. Each test builds a fresh map,
 * creates a layer from a collection, and finds the layer's index in the map's dictionary by the
 * applying device. It then adds records, changes the sensor, swaps the legend, hides the layer and
 * clears it. The asserts check the layer's primitives, values, sensor index, legend and
 * visibility, the map's reference position and the flags.
 */
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloVeiculo.Alarmes;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarme;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarmeResumido;
using Solribex.Maquina.Mensagens.ModuloControlador.Sensores.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.ApontamentosAlarme.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.ApontamentosAlarmeResumido.Dados;
using Solribex.Mathematics.Model.Geographic;
using static Solribex.Maquina.Cadastro.Mapas.Tests.Dados;

namespace Solribex.Maquina.Cadastro.Mapas.Tests;

public class ApontamentoAlarmeTests
{
    /// <summary>
    /// Every alarm belongs to device "pulverizador", and its values are named s0, s1 and so on in
    /// order, so a value's place in the array is its sensor index.
    /// </summary>
    private static ApontamentoAlarme Alarme(Position2D posicao, params float[] valores) => new(Registro("pulverizador"), posicao, Valores(valores));

    /// <summary>
    /// The `with` keeps the device and sets which alarm was raised; i becomes the position P(i),
    /// the message "alarme i" and the value, so asserts can tell the records apart by it.
    /// </summary>
    private static ApontamentoAlarmeResumido Resumido(IdentidadeAlarme alarme, int i) => new(Registro("pulverizador") with { IdentidadeAlarme = alarme }, P(i), $"alarme {i}", i);

    [Fact]
    public void AlarmLayerIsCreatedAddedToRecolouredHiddenAndCleared()
    {
        var mapa = NovoMapa();
        var outra = NovaLegenda();
        // Sensor "s1" is the second name that Valores gives, so the layer is expected to start
        // with SensorIndex 1.
        var colecao = new ColecaoApontamentoAlarme(Aplicando("pulverizador"), [Alarme(P(0), 1, 2), Alarme(P(1), 3, 4)], new IdentidadeSensor("s1"), true, NovaLegenda());

        mapa.CriarOuReemplazarApontamentoAlarme(colecao);
        // Aplicando builds a new record on each call, and the lookup still finds the entry because
        // records compare by value.
        var index = mapa.IndexApontamentoAlarmeDictionary[Aplicando("pulverizador")];
        var camada = mapa.LayerPrimitiveKdTree.LayerPontosKdTreeApontamentoAlarme[index];
        Assert.Equal(1, camada.SensorIndex);

        // No layer index is passed here, yet the test expects P(2) in the pulverizador layer, so
        // the records' own device picks the layer.
        mapa.AddToApontamentoAlarme([Alarme(P(2), 5, 6)]);
        // Switching the collection's sensor to "s0" is expected to move SensorIndex to 0.
        mapa.SetNewSensorIndexApontamentoAlarme(colecao with { IdentidadeSensor = new IdentidadeSensor("s0") }, index);
        mapa.SetNewLegendaTelemetriaApontamentoAlarme(outra, index);
        mapa.ShowHideSpecificLayerApontamentoAlarme(index, false);

        // Values[2][1] is the second value of the third alarm, the 6 added above.
        Assert.Equal([P(0), P(1), P(2)], camada.Primitives);
        Assert.Equal(6f, camada.Values[2][1]);
        Assert.Equal((outra, 0, false), (camada.LegendaStrategy, camada.SensorIndex, camada.Visivel));
        // Only creation anchored the map: the later addition at P(2) does not move the reference
        // from P(0).
        Assert.Equal(P(0), mapa.CurrentReferencePosition);

        // A specific clear empties the layer and drops the device's dictionary entry, so clearing
        // again or adding for that device is expected to fail; xUnit's Assert.Throws<Exception>
        // demands exactly Exception, not a subtype.
        mapa.ClearSpecificLayerPontosKdTreeApontamentoAlarme(index);
        Assert.Empty(camada.Primitives);
        Assert.Empty(mapa.IndexApontamentoAlarmeDictionary);
        Assert.Throws<Exception>(() => mapa.ClearSpecificLayerPontosKdTreeApontamentoAlarme(index));
        Assert.Throws<Exception>(() => mapa.AddToApontamentoAlarme([Alarme(P(3), 1, 2)]));

        // Recreating the layer before ClearAll shows that ClearAll empties both the dictionary and
        // the layer list.
        mapa.CriarOuReemplazarApontamentoAlarme(colecao);
        mapa.ClearAllLayerPontosKdTreeApontamentoAlarme();
        Assert.Empty(mapa.IndexApontamentoAlarmeDictionary);
        Assert.Empty(mapa.LayerPrimitiveKdTree.LayerPontosKdTreeApontamentoAlarme);
    }

    [Fact]
    public void AlarmsWithoutPositionDoNotAnchorTheMapAndAnUnknownSensorFallsBackToTheFirst()
    {
        var mapa = NovoMapa();

        // The first alarm sits at Position2D.Empty, so P(4), the first real position, is expected
        // to anchor the map; "outro" is not among s0 and s1, so the sensor index falls back to 0.
        mapa.CriarOuReemplazarApontamentoAlarme(new ColecaoApontamentoAlarme(Aplicando("pulverizador"), [Alarme(Position2D.Empty, 1, 2), Alarme(P(4), 3, 4)], new IdentidadeSensor("outro"), true, NovaLegenda()));

        Assert.Equal(P(4), mapa.CurrentReferencePosition);
        Assert.Equal(0, mapa.LayerPrimitiveKdTree.LayerPontosKdTreeApontamentoAlarme[0].SensorIndex);

        var semReferencia = NovoMapa();
        // An empty collection still creates the layer but leaves the reference unset, so the first
        // real position in the later addition, P(5), anchors the map.
        semReferencia.CriarOuReemplazarApontamentoAlarme(new ColecaoApontamentoAlarme(Aplicando("pulverizador"), [], new IdentidadeSensor("s0"), true, NovaLegenda()));
        semReferencia.AddToApontamentoAlarme([Alarme(Position2D.Empty, 1, 2), Alarme(P(5), 3, 4)]);
        Assert.Equal(P(5), semReferencia.CurrentReferencePosition);
    }

    [Fact]
    public void SummarisedAlarmLayerKeepsMessagesAndValuesAndOnlyFlagAlarmsPlantFlags()
    {
        var mapa = NovoMapa();
        var outra = NovaLegenda();
        var outroAlarme = new IdentidadeAlarme("Entupimento");
        // Only the first record carries the flag alarm; the second one carries another alarm.
        var colecao = new ColecaoApontamentoAlarmeResumido(Aplicando("pulverizador"), [Resumido(FabricaIdentidadeAlarmeVeiculo.Bandeira, 0), Resumido(outroAlarme, 1)], true, NovaLegenda());

        mapa.CriarOuReemplazarApontamentoAlarmeResumido(colecao);
        var index = mapa.IndexApontametoAlarmeResumidoDictionary[Aplicando("pulverizador")];
        mapa.AddToApontamentoAlarmeResumido([Resumido(outroAlarme, 2)]);
        // The summarised collection names no sensor, and the sensor index is expected to stay 0.
        mapa.SetNewSensorIndexApontamentoAlarmeResumido(colecao, index);
        mapa.SetNewLegendaTelemetriaApontamentoAlarmeResumido(outra, index);
        mapa.ShowHideSpecificLayerApontamentoAlarmeResumido(index, false);

        var camada = mapa.LayerPrimitiveKdTree.LayerPontosKdTreeApontamentoAlarmeResumido[index];
        Assert.Equal([P(0), P(1), P(2)], camada.Primitives);
        // The messages come from the two alarms the collection was created with; the test expects
        // Values to hold a single entry whose first number is 2.
        Assert.Equal(["alarme 0", "alarme 1"], camada.Mensagens);
        Assert.Equal(2f, Assert.Single(camada.Values)[0]);
        Assert.Equal((outra, 0, false), (camada.LegendaStrategy, camada.SensorIndex, camada.Visivel));

        // Flags are planted only for the flag alarm: P(0) from the collection and P(4) from the
        // last addition, while the record at P(3) plants none.
        mapa.CriarBandeiras(colecao);
        mapa.AddToBandeiras(Resumido(outroAlarme, 3));
        mapa.AddToBandeiras(Resumido(FabricaIdentidadeAlarmeVeiculo.Bandeira, 4));
        Assert.Equal([P(0), P(4)], mapa.Bandeiras);

        // After the specific clear, adding for the device is expected to throw exactly Exception,
        // as for the full alarm layer.
        mapa.ClearSpecificLayerPontosKdTreeApontamentoAlarmeResumido(index);
        Assert.Empty(camada.Primitives);
        Assert.Throws<Exception>(() => mapa.AddToApontamentoAlarmeResumido([Resumido(outroAlarme, 5)]));
        mapa.CriarOuReemplazarApontamentoAlarmeResumido(colecao);
        mapa.ClearAllLayerPontosKdTreeApontamentoAlarmeResumido();
        Assert.Empty(mapa.IndexApontametoAlarmeResumidoDictionary);
        Assert.Empty(mapa.LayerPrimitiveKdTree.LayerPontosKdTreeApontamentoAlarmeResumido);
    }
}
