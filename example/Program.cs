// A caller's part: a map with a point telemetry layer and a vehicle with its implement.
using Solribex.Dominio.Mensagens.ModuloCapacidade.Dados;
using Solribex.Drawing.Application;
using Solribex.Drawing.Application.Screens.SinglePrecision;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.DispositivosTrabalhando;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.Controladores;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasPontual;
using Solribex.Maquina.Cadastro.Mapas.Legendas;
using Solribex.Maquina.Cadastro.Mapas.MapaShape;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosAplicando.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.Sensores.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDeTrabalho.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontual.Dados;
using Solribex.Mathematics.Model.Drawing;
using Solribex.Mathematics.Model.Geographic;

// Builds the map component, feeds it point telemetry for one sprayer and a tractor with a
// three-section implement, then reads the component's layer lists back and prints them. Each layer
// or vehicle is found again through the index lookups, keyed by the same identity objects that
// were used when feeding the component.
var mapa = new MapaComponentMaquina(new SinglePrecisionScreenFactory(), new ImageFactory());
var legenda = new LegendaExample(new Color(0, 200, 0), new Color(200, 0, 0), 0f, 100f, 5);

var pulverizador = new IdentidadeDispositivoAplicando("pulverizador-1");
var vazao = new IdentidadeSensor("vazao");
// Every reading carries the same two sensor values in the same order, speed first and flow second.
TelemetriaPontual Leitura(double latitude, double longitude, float velocidade, float litros) => new(
    new IdentidadeRegistroOperacao(pulverizador),
    new Position2D(latitude, longitude),
    [new ValorSensor(new IdentidadeSensor("velocidade"), velocidade), new ValorSensor(vazao, litros)]);

mapa.CriarOuReemplazarTelemetriaPontoal(new ColecaoTelemetriaPontual(
    pulverizador, [Leitura(-23.5501, -47.4301, 8f, 12f), Leitura(-23.5502, -47.4302, 8f, 47f)], vazao, true, legenda));
// Two readings go in when the layer is created and a third is added afterwards, so the printed
// layer shows what both calls left in it.
mapa.AddToTelemetriaPontoal([Leitura(-23.5503, -47.4303, 9f, 93f)]);

var trator = new IdentidadeDispositivo("trator-1");
mapa.AddVehicle(new DispositivoTrabalhando(trator, new StatusDispositivoTrabalhando(new StatusSensorPosicao(new Position2D(-23.55, -47.43), 90f))));
mapa.CreateVehicleImplement(new Controlador(
    new IdentidadeDispositivoControlando(trator),
    new ConfiguracaoControlador(new SessaoDeTrabalho(-2.5f, [
        new SecaoSessaoDeTrabalho(-6f, new Comprimento(6), true),
        new SecaoSessaoDeTrabalho(0f, new Comprimento(6), true),
        new SecaoSessaoDeTrabalho(6f, new Comprimento(6), false)]))));

Console.WriteLine($"Reference position: {mapa.CurrentReferencePosition}");
// The layer's position is looked up by the same sprayer identity that was passed to the collection
// at creation.
var indice = mapa.IndexTelemetriaPontualDictionary[pulverizador];
var camada = mapa.LayerPrimitiveKdTree.LayerPontosKdTreeTelemetriaPontual[indice];
Console.WriteLine($"Point telemetry layer {indice}: {camada.Primitives.Count} points, visible: {camada.Visivel}");
// Primitives and Values are paired by position, so Values[i] holds the readings of Primitives[i],
// and SensorIndex picks which of them is shown and coloured.
for (var i = 0; i < camada.Primitives.Count; i++)
{
    var valor = camada.Values[i][camada.SensorIndex];
    // LegendaStrategy is nullable on the layer, and the ! only quiets the compiler, so a layer
    // created without a legend would throw NullReferenceException here.
    Console.WriteLine($"  {camada.Primitives[i]}: {valor} -> {camada.LegendaStrategy!.GetColor(valor)}");
}
// The vehicle's slot is found by the tractor identity. The ! assumes that slot holds a vehicle,
// and Implements[0] assumes the controller added at least one implement.
var implemento = mapa.LayerVehicles.Vehicles[mapa.VehiclesIndexDictionary[trator]]!.Drawable.Implements[0];
// Widths, SectionOffsets and Status are read as parallel per-section arrays, so the loop runs over
// Widths and needs the other two to be at least as long.
for (var i = 0; i < implemento.Widths.Length; i++)
{
    Console.WriteLine($"Implement section {i}: offset {implemento.SectionOffsets[i]}, width {implemento.Widths[i]}, on: {implemento.Status[i]}");
}
Console.WriteLine($"ZoomValueDefault: {mapa.ZoomValueDefault}");
