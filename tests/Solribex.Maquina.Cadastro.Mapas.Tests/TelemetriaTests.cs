/*
 * Exercises the map's telemetry layers for six kinds of reading: point, summarised point,
 * intermittent, summarised intermittent, continuous and summarised continuous. Each test builds a
 * collection for one device and creates its layer. It reaches that layer through the matching
 * index dictionary, then appends readings, switches the sensor and legend, hides the layer and
 * clears it, checking the captured layer object in place. The three local helpers and the sensors
 * S0 and S1 feed the tests, and values and points are checked by their position inside each
 * reading. Clearing and then appending shows that an append needs a layer already created for the
 * device.
 */
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasContinua;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasContinuaResumida;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasIntermitente;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasIntermitenteResumida;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasPontual;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasPontualResumida;
using Solribex.Maquina.Mensagens.ModuloControlador.Sensores.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinua.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinuaResumida.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitente.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitenteResumida.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontual.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontualResumida.Dados;
using Solribex.Mathematics.Model.Geographic;
using static Solribex.Maquina.Cadastro.Mapas.Tests.Dados;

namespace Solribex.Maquina.Cadastro.Mapas.Tests;

public class TelemetriaTests
{
    /// <summary>
    /// Two sensor identities. In these tests selecting S1 gives a layer SensorIndex of 1, and
    /// selecting S0 gives 0.
    /// </summary>
    private static readonly IdentidadeSensor S0 = new("s0");
    private static readonly IdentidadeSensor S1 = new("s1");

    /// <summary>
    /// Builds a point reading at posicao whose values come from valores in order, so later checks
    /// such as Values[2][1] index into that order.
    /// </summary>
    private static TelemetriaPontual Pontual(Position2D posicao, params float[] valores) => new(Registro("pulverizador"), posicao, Valores(valores));

    /// <summary>
    /// Section i gets Poligono(i) and status true for even i, false for odd i, so Secao(2) and
    /// Secao(3) give the status pair [true, false] checked later.
    /// </summary>
    private static SecaoTelemetriaContinua Secao(int i, params ValorSensor[] valores) => new(Poligono(i), i % 2 == 0, valores);

    /// <summary>
    /// The reading's own values are media and media + 1, so Continua(10, ...) carries 10 and 11.
    /// Each section's ValorSensor list is passed separately.
    /// </summary>
    private static TelemetriaContinuaGeometria Continua(float media, params SecaoTelemetriaContinua[] secoes) => new(Registro("pulverizador"), secoes, Valores(media, media + 1));

    [Fact]
    public void PointTelemetryLayerIsCreatedAddedToRecolouredHiddenAndCleared()
    {
        var mapa = NovoMapa();
        var outra = NovaLegenda();
        // Two point readings with values (1, 2) and (3, 4), sensor S1 selected and the layer
        // visible.
        var colecao = new ColecaoTelemetriaPontual(Aplicando("pulverizador"), [Pontual(P(0), 1, 2), Pontual(P(1), 3, 4)], S1, true, NovaLegenda());

        // Creating registers the device in IndexTelemetriaPontualDictionary, and that index is
        // then used to reach the layer in the KD-tree layer list.
        mapa.CriarOuReemplazarTelemetriaPontoal(colecao);
        var index = mapa.IndexTelemetriaPontualDictionary[Aplicando("pulverizador")];
        var camada = mapa.LayerPrimitiveKdTree.LayerPontosKdTreeTelemetriaPontual[index];
        // With S1 selected the layer starts on sensor index 1.
        Assert.Equal(1, camada.SensorIndex);

        // The append gets only readings and no index, and the new point lands third, after P(0)
        // and P(1).
        mapa.AddToTelemetriaPontoal([Pontual(P(2), 5, 6)]);
        // A copy of the collection with S0 selected moves the existing layer to sensor index 0.
        // The layer captured in camada is still the one checked afterwards, so it is changed in
        // place.
        mapa.SetNewSensorIndexTelemetriaPontual(colecao with { IdentidadeSensor = S0 }, index);
        mapa.SetNewLegendaTelemetriaPontual(outra, index);
        mapa.ShowHideSpecificLayerTelemetriaPontual(index, false);

        // All three positions sit in the layer object captured before the append and the setters
        // ran.
        Assert.Equal([P(0), P(1), P(2)], camada.Primitives);
        // Third reading, second value: Pontual(P(2), 5, 6) gives 6.
        Assert.Equal(6f, camada.Values[2][1]);
        Assert.Equal((outra, 0, false), (camada.LegendaStrategy, camada.SensorIndex, camada.Visivel));
        // The reference position stays at the first reading's P(0) after P(2) is appended.
        Assert.Equal(P(0), mapa.CurrentReferencePosition);

        // Clearing one layer empties its points and removes the device from the index dictionary.
        mapa.ClearSpecificLayerPontosKdTreeTelemetriaPontual(index);
        Assert.Empty(camada.Primitives);
        Assert.Empty(mapa.IndexTelemetriaPontualDictionary);
        // With the device's entry gone, an append throws exactly Exception instead of creating a
        // layer.
        Assert.Throws<Exception>(() => mapa.AddToTelemetriaPontoal([Pontual(P(3), 1, 2)]));
        mapa.CriarOuReemplazarTelemetriaPontoal(colecao);
        // Clearing all layers empties both the index dictionary and the layer list.
        mapa.ClearAllLayerPontosKdTreeTelemetriaPontual();
        Assert.Empty(mapa.IndexTelemetriaPontualDictionary);
        Assert.Empty(mapa.LayerPrimitiveKdTree.LayerPontosKdTreeTelemetriaPontual);
    }

    [Fact]
    public void RecreatingForTheSameDeviceReplacesItsLayerAndAReadingWithoutPositionDrawsNothing()
    {
        var mapa = NovoMapa();

        // A reading at Position2D.Empty creates neither a layer nor a dictionary entry.
        mapa.CriarOuReemplazarTelemetriaPontoal(new ColecaoTelemetriaPontual(Aplicando("pulverizador"), [Pontual(Position2D.Empty, 1)], S0, true, NovaLegenda()));
        Assert.Empty(mapa.LayerPrimitiveKdTree.LayerPontosKdTreeTelemetriaPontual);
        Assert.Empty(mapa.IndexTelemetriaPontualDictionary);

        mapa.CriarOuReemplazarTelemetriaPontoal(new ColecaoTelemetriaPontual(Aplicando("pulverizador"), [Pontual(P(0), 1)], S0, true, NovaLegenda()));
        // A second creation for the same device replaces the content and visibility of layer 0
        // instead of adding a layer.
        mapa.CriarOuReemplazarTelemetriaPontoal(new ColecaoTelemetriaPontual(Aplicando("pulverizador"), [Pontual(P(1), 2)], S0, false, NovaLegenda()));
        // A different device gets the next index, 1, so two layers exist.
        mapa.CriarOuReemplazarTelemetriaPontoal(new ColecaoTelemetriaPontual(Aplicando("trator"), [Pontual(P(2), 3)], S0, true, NovaLegenda()));

        var camadas = mapa.LayerPrimitiveKdTree.LayerPontosKdTreeTelemetriaPontual;
        Assert.Equal(2, camadas.Count);
        Assert.Equal(0, mapa.IndexTelemetriaPontualDictionary[Aplicando("pulverizador")]);
        Assert.Equal(1, mapa.IndexTelemetriaPontualDictionary[Aplicando("trator")]);
        // Only P(1) from the replacing collection remains, and P(0) is gone.
        Assert.Equal(P(1), Assert.Single(camadas[0].Primitives));
        Assert.False(camadas[0].Visivel);
        // The reference position keeps P(0) from the first positioned creation, even though that
        // layer's points were replaced.
        Assert.Equal(P(0), mapa.CurrentReferencePosition);
    }

    [Fact]
    public void SummarisedPointTelemetryLayerIsCreatedAddedToRecolouredHiddenAndCleared()
    {
        var mapa = NovoMapa();
        var outra = NovaLegenda();
        // Each summarised point reading holds two points, P(i) and P(i + 1), and the values i and
        // i + 1.
        TelemetriaPontualResumida Leitura(int i) => new(Registro("pulverizador"), [P(i), P(i + 1)], Valores(i, i + 1));
        var colecao = new ColecaoTelemetriaPontualResumida(Aplicando("pulverizador"), [Leitura(0)], S1, true, NovaLegenda());

        mapa.CriarOuReemplazarTelemetriaPontualResumida(colecao);
        var index = mapa.IndexTelemetriaPontualResumidoDictionary[Aplicando("pulverizador")];
        var camada = mapa.LayerPrimitiveKdTree.LayerPontosArrayKdTreeTelemetriaPontualResumida[index];
        Assert.Equal(1, camada.SensorIndex);

        mapa.AddToTelemetriaPontualResumida([Leitura(5)]);
        mapa.SetNewSensorIndexTelemetriaPontualResumida(colecao with { IdentidadeSensor = S0 }, index);
        mapa.SetNewLegendaTelemetriaPontualResumido(outra, index);
        mapa.ShowHideSpecificLayerTelementriaPontualResumida(index, false);

        // Leitura(5) is the second reading, so entry 1 holds its points P(5) and P(6) and its
        // second value 6.
        Assert.Equal([P(5), P(6)], camada.Primitives[1]);
        Assert.Equal(6f, camada.Values[1][1]);
        Assert.Equal((outra, 0, false), (camada.LegendaStrategy, camada.SensorIndex, camada.Visivel));
        Assert.Equal(P(0), mapa.CurrentReferencePosition);

        mapa.ClearSpecificLayerPontosKdTreeTelemetriaPontualResumida(index);
        Assert.Empty(camada.Primitives);
        // Appending after the clear throws, as it does for plain point telemetry.
        Assert.Throws<Exception>(() => mapa.AddToTelemetriaPontualResumida([Leitura(7)]));
        mapa.CriarOuReemplazarTelemetriaPontualResumida(colecao);
        // The full clear empties the dictionary and the layer list, as for the other kinds.
        mapa.ClearAllLayerPontosKdTreeTelemetriaPontualResumida();
        Assert.Empty(mapa.IndexTelemetriaPontualResumidoDictionary);
        Assert.Empty(mapa.LayerPrimitiveKdTree.LayerPontosArrayKdTreeTelemetriaPontualResumida);
    }

    [Fact]
    public void IntermittentTelemetryLayerIsCreatedAddedToRecolouredHiddenAndCleared()
    {
        var mapa = NovoMapa();
        var outra = NovaLegenda();
        // Each intermittent reading is one polyline from P(i) to P(i + 1), with the values i and i
        // + 1.
        TelemetriaIntermitente Leitura(int i) => new(Registro("pulverizador"), [P(i), P(i + 1)], Valores(i, i + 1));
        // The collection holds two readings, so the one appended later lands at index 2.
        var colecao = new ColecaoTelemetriaIntermitente(Aplicando("pulverizador"), [Leitura(0), Leitura(2)], S1, true, NovaLegenda());

        mapa.CriarOuReemplazarTelemetriaIntermitente(colecao);
        var index = mapa.IndexTelemetriaIntermitenteDictionary[Aplicando("pulverizador")];
        var camada = mapa.LayerPrimitiveKdTree.LayerPolyLineKdTreeTelemetriaIntermitente[index];
        Assert.Equal(1, camada.SensorIndex);

        mapa.AddToTelemetriaIntermitente([Leitura(5)]);
        mapa.SetNewSensorIndexTelemetriaIntermitente(colecao with { IdentidadeSensor = S0 }, index);
        mapa.SetNewLegendaTelemetriaIntermitente(outra, index);
        mapa.ShowHideSpecificLayerTelemetriaIntermitente(index, false);

        // For Leitura(5) at index 2 the points are P(5) and P(6), and the second value is 6.
        Assert.Equal([P(5), P(6)], camada.Primitives[2].Points);
        Assert.Equal(6f, camada.Values[2][1]);
        Assert.Equal((outra, 0, false), (camada.LegendaStrategy, camada.SensorIndex, camada.Visivel));
        Assert.Equal(P(0), mapa.CurrentReferencePosition);

        mapa.ClearSpecificLayerPolylinesKdTreeTelemetriaIntermitente(index);
        Assert.Empty(camada.Primitives);
        // With the layer cleared, an append for the same device throws.
        Assert.Throws<Exception>(() => mapa.AddToTelemetriaIntermitente([Leitura(7)]));
        mapa.CriarOuReemplazarTelemetriaIntermitente(colecao);
        mapa.ClearAllLayerPolylinesKdTreeTelemetriaIntermitente();
        Assert.Empty(mapa.IndexTelemetriaIntermitenteDictionary);
        Assert.Empty(mapa.LayerPrimitiveKdTree.LayerPolyLineKdTreeTelemetriaIntermitente);
    }

    [Fact]
    public void SummarisedIntermittentTelemetryLayerIsCreatedAddedToRecolouredHiddenAndCleared()
    {
        var mapa = NovoMapa();
        var outra = NovaLegenda();
        // Each summarised intermittent reading holds two polylines, [P(i), P(i + 1)] and [P(i +
        // 2), P(i + 3)], with the values i and i + 1.
        TelemetriaIntermitenteResumida Leitura(int i) => new(Registro("pulverizador"), [[P(i), P(i + 1)], [P(i + 2), P(i + 3)]], Valores(i, i + 1));
        var colecao = new ColecaoTelemetriaIntermitenteResumida(Aplicando("pulverizador"), [Leitura(0)], S1, true, NovaLegenda());

        mapa.CriarOuReemplazarTelemetriaIntermitenteResumida(colecao);
        var index = mapa.IndexTelemetriaIntermitenteResumidoDictionary[Aplicando("pulverizador")];
        var camada = mapa.LayerPrimitiveKdTree.LayerPolylineArrayKdTreeTelemetriaIntermitenteResumida[index];
        Assert.Equal(1, camada.SensorIndex);

        mapa.AddTelemetriaIntermitenteResumida([Leitura(5)]);
        mapa.SetNewSensorIndexTelemetriaIntermitenteResumida(colecao with { IdentidadeSensor = S0 }, index);
        mapa.SetNewLegendaTelemetriaIntermitenteResumida(outra, index);
        mapa.ShowHideSpecificLayerTelemetriaIntermitenteResumida(index, false);

        // For Leitura(5), reading 1 and polyline 1 run from P(7) to P(8), that is 5 + 2 and 5 + 3.
        Assert.Equal([P(7), P(8)], camada.Primitives[1][1].Points);
        Assert.Equal(6f, camada.Values[1][1]);
        Assert.Equal((outra, 0, false), (camada.LegendaStrategy, camada.SensorIndex, camada.Visivel));
        Assert.Equal(P(0), mapa.CurrentReferencePosition);

        mapa.ClearSpecificLayerPolylineKdTreeTelemetriaIntermitenteResumida(index);
        Assert.Empty(camada.Primitives);
        // Appending after the single clear throws here as well.
        Assert.Throws<Exception>(() => mapa.AddTelemetriaIntermitenteResumida([Leitura(7)]));
        mapa.CriarOuReemplazarTelemetriaIntermitenteResumida(colecao);
        mapa.ClearAllLayerPolylineKdTreeTelemetriaIntermitenteResumida();
        Assert.Empty(mapa.IndexTelemetriaIntermitenteResumidoDictionary);
        Assert.Empty(mapa.LayerPrimitiveKdTree.LayerPolylineArrayKdTreeTelemetriaIntermitenteResumida);
    }

    [Fact]
    public void ContinuousTelemetryByAveragesGivesEverySectionItsReadingsAverages()
    {
        var mapa = NovoMapa();
        var outra = NovaLegenda();
        // One reading with average 10 over two sections that each carry their own sensor value, S0
        // = 1 and S1 = 2.
        var colecao = new ColecaoTelemetriaContinua(Aplicando("pulverizador"), [Continua(10, Secao(0, new ValorSensor(S0, 1)), Secao(1, new ValorSensor(S1, 2)))], S1, true, NovaLegenda());

        mapa.CriarOuReemplazarTelemetriaContinua(colecao);
        var index = mapa.IndexTelemetriaContinuaDictionary[Aplicando("pulverizador")];
        var camada = mapa.LayerPrimitiveKdTree.LayerPolygonoKdTreeTelemetriaContinua[index];
        Assert.Equal(1, camada.SensorIndex);

        // The sections of the second reading carry no sensor values at all, and the averages path
        // accepts this.
        mapa.AddToTelemetriaContinua([Continua(20, Secao(2), Secao(3))]);
        mapa.SetNewSensorIndexTelemetriaContinua(colecao with { IdentidadeSensor = S0 }, index);
        mapa.SetNewLegendaTelemetriaContinua(outra, index);
        mapa.ShowHideSpecificLayerTelemetriaContinua(index, false);

        // Two readings with four sections in total give two primitives, one per reading.
        Assert.Equal(2, camada.Primitives.Count);
        // Every section of reading 0 gets the reading's averages 10 and 11, not its section values
        // 1 or 2.
        Assert.Equal([[10f, 11f], [10f, 11f]], camada.Values[0].Select(s => s.ToArray()));
        Assert.Equal([[20f, 21f], [20f, 21f]], camada.Values[1].Select(s => s.ToArray()));
        // Secao(2) is even and Secao(3) is odd, which gives the statuses true and false.
        Assert.Equal([true, false], camada.Status[1]);
        Assert.Equal((outra, 0, false), (camada.LegendaStrategy, camada.SensorIndex, camada.Visivel));
        Assert.Equal(P(0), mapa.CurrentReferencePosition);

        // With S1 and LegendaSecao true, the layer moves back to sensor index 1.
        mapa.SetNewSensorIndexTelemetriaContinua(colecao with { IdentidadeSensor = S1, LegendaSecao = true }, index);
        Assert.Equal(1, camada.SensorIndex);

        mapa.ClearSpecificLayerPolygonKdTreeTelemetriaContinua(index);
        Assert.Empty(camada.Primitives);
        // After the clear an append throws, as for the other kinds.
        Assert.Throws<Exception>(() => mapa.AddToTelemetriaContinua([Continua(30, Secao(4))]));
        // Recreating from a collection with S1 selected gives sensor index 1 again.
        mapa.CriarOuReemplazarTelemetriaContinua(colecao with { Telemetrias = [Continua(10, Secao(0, new ValorSensor(S1, 2)))] });
        Assert.Equal(1, mapa.LayerPrimitiveKdTree.LayerPolygonoKdTreeTelemetriaContinua[mapa.IndexTelemetriaContinuaDictionary[Aplicando("pulverizador")]].SensorIndex);
        mapa.ClearAllLayerPolygonKdTreeTelemetriaContinua();
        Assert.Empty(mapa.IndexTelemetriaContinuaDictionary);
        Assert.Empty(mapa.LayerPrimitiveKdTree.LayerPolygonoKdTreeTelemetriaContinua);
    }

    [Fact]
    public void ContinuousTelemetryBySectionKeepsEachSectionsValuesAndRefusesASectionWithout()
    {
        var mapa = NovoMapa();
        // LegendaSecao is true here, and the collection pairs section 0 with S0 = 1 and section 1
        // with S1 = 2.
        var colecao = new ColecaoTelemetriaContinua(Aplicando("pulverizador"), [Continua(10, Secao(0, new ValorSensor(S0, 1)), Secao(1, new ValorSensor(S1, 2)))], S1, true, NovaLegenda(), LegendaSecao: true);

        // A section with no sensor values makes the per-section creation throw
        // InvalidOperationException, and no layer is left behind.
        Assert.Throws<InvalidOperationException>(() => mapa.CriarOuReemplazarTelemetriaContinuaPorSecao(colecao with { Telemetrias = [Continua(10, Secao(0, new ValorSensor(S0, 1)), Secao(1))] }));
        Assert.Empty(mapa.LayerPrimitiveKdTree.LayerPolygonoKdTreeTelemetriaContinua);

        mapa.CriarOuReemplazarTelemetriaContinuaPorSecao(colecao);
        var index = mapa.IndexTelemetriaContinuaDictionary[Aplicando("pulverizador")];
        var camada = mapa.LayerPrimitiveKdTree.LayerPolygonoKdTreeTelemetriaContinua[index];
        // Each section keeps its own first value, 1 and 2, in place of the averages 10 and 11.
        Assert.Equal([1f, 2f], camada.Values[0].Select(s => s[0]));
        Assert.Equal(1, camada.SensorIndex);

        // The per-section append adds to the same layer instead of making a second one.
        mapa.AddToTelemetriaContinuaPorSecao([Continua(20, Secao(2, new ValorSensor(S0, 3)), Secao(3, new ValorSensor(S1, 4)))]);
        Assert.Single(mapa.LayerPrimitiveKdTree.LayerPolygonoKdTreeTelemetriaContinua);
        // The appended sections keep their own values, 3 and 4, and their statuses follow the
        // parity of the section index.
        Assert.Equal([3f, 4f], camada.Values[1].Select(s => s[0]));
        Assert.Equal([true, false], camada.Status[1]);
    }

    [Fact]
    public void SummarisedContinuousTelemetryLayerIsCreatedAddedToRecolouredHiddenAndCleared()
    {
        var mapa = NovoMapa();
        var outra = NovaLegenda();
        // Each summarised continuous reading is one polygon, Poligono(i), with the values i and i
        // + 1.
        TelemetriaContinuaResumidaGeometria Leitura(int i) => new(Registro("pulverizador"), Poligono(i), Valores(i, i + 1));
        var colecao = new ColecaoTelemetriaContinuaResumida(Aplicando("pulverizador"), [Leitura(0), Leitura(3)], S1, true, NovaLegenda());

        mapa.CriarOuReemplazarTelemetriaContinuaResumida(colecao);
        var index = mapa.IndexTelemetriaContinuaResumidoDictionary[Aplicando("pulverizador")];
        var camada = mapa.LayerPrimitiveKdTree.LayerPolygonoKdTreeTelemetriaContinuaResumida[index];
        Assert.Equal(1, camada.SensorIndex);

        mapa.AddTelemetriaContinuaResumida([Leitura(5)]);
        mapa.SetNewSensorIndexTelemetriaContinuaResumida(colecao with { IdentidadeSensor = S0 }, index);
        mapa.SetNewLegendaTelemetriaContinuaResumida(outra, index);
        mapa.ShowHideSpecificLayerTelemetriaContinuaResumida(index, false);

        // The test expects the first vertex of each polygon to be P(i) for Leitura(i), in the
        // append order 0, 3, 5.
        Assert.Equal([P(0), P(3), P(5)], camada.Primitives.Select(p => p[0]));
        // For the third reading, Leitura(5), the second value is 6.
        Assert.Equal(6f, camada.Values[2][1]);
        Assert.Equal((outra, 0, false), (camada.LegendaStrategy, camada.SensorIndex, camada.Visivel));
        Assert.Equal(P(0), mapa.CurrentReferencePosition);

        mapa.ClearSpecificLayerPolygonKdTreeTelemetriaContinuaResumida(index);
        Assert.Empty(camada.Primitives);
        Assert.Throws<Exception>(() => mapa.AddTelemetriaContinuaResumida([Leitura(7)]));
        mapa.CriarOuReemplazarTelemetriaContinuaResumida(colecao);
        mapa.ClearAllLayerPolygonKdTreeTelemetriaContinuaResumida();
        Assert.Empty(mapa.IndexTelemetriaContinuaResumidoDictionary);
        Assert.Empty(mapa.LayerPrimitiveKdTree.LayerPolygonoKdTreeTelemetriaContinuaResumida);
    }
}
