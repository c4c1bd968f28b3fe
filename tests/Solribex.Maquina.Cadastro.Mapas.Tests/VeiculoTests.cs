/*
 * Checks the map's vehicle layer: vehicles are added by device identity, given an implement built
 * from a controller's work session, hidden, removed, and have one section switched off. Vehicles
 * are reached through VehiclesIndexDictionary into LayerVehicles.Vehicles, whose entries are
 * nullable, and an implement for a device with no vehicle adds nothing.
 */
using Solribex.Dominio.Mensagens.ModuloCapacidade.Dados;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.DispositivosTrabalhando;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.Controladores;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDeTrabalho.Dados;
using static Solribex.Maquina.Cadastro.Mapas.Tests.Dados;

namespace Solribex.Maquina.Cadastro.Mapas.Tests;

public class VeiculoTests
{
    /// <summary>
    /// A working vehicle whose position status is built from P(i) and 90f.
    /// </summary>
    private static DispositivoTrabalhando Veiculo(IdentidadeDispositivo identidade, int i) => new(identidade, new StatusDispositivoTrabalhando(new StatusSensorPosicao(P(i), 90f)));

    /// <summary>
    /// A controller with offset -2 and three sections of length 10 at offsets -10, 0 and 10, all
    /// on. The first test checks that these numbers reach the implement unchanged.
    /// </summary>
    private static Controlador Implemento(IdentidadeDispositivo identidade) => new(
        new IdentidadeDispositivoControlando(identidade),
        new ConfiguracaoControlador(new SessaoDeTrabalho(-2f, [
            new SecaoSessaoDeTrabalho(-10f, new Comprimento(10), true),
            new SecaoSessaoDeTrabalho(0f, new Comprimento(10), true),
            new SecaoSessaoDeTrabalho(10f, new Comprimento(10), true)])));

    [Fact]
    public void VehicleImplementIsCreatedWithItsSectionsAndCleared()
    {
        var mapa = NovoMapa();
        var trator = new IdentidadeDispositivo("trator");

        mapa.AddVehicle(Veiculo(trator, 0));
        mapa.CreateVehicleImplement(Implemento(trator));
        // For a device with no vehicle the call neither throws nor adds an implement, as the
        // Assert.Single below shows.
        mapa.CreateVehicleImplement(Implemento(new IdentidadeDispositivo("desconhecido")));

        var veiculo = mapa.LayerVehicles.Vehicles[mapa.VehiclesIndexDictionary[trator]]!;
        var implemento = Assert.Single(veiculo.Drawable.Implements);
        Assert.Equal(P(0), veiculo.Position);
        Assert.Equal(-2f, implemento.Deslocamento);
        Assert.Equal([-10f, 0f, 10f], implemento.SectionOffsets);
        Assert.Equal([10f, 10f, 10f], implemento.Widths);
        Assert.Equal([true, true, true], implemento.Status);
        // The test expects a default zoom of 10 after this setup.
        Assert.Equal(10f, mapa.ZoomValueDefault);

        // Clearing implements leaves the vehicle itself in place.
        mapa.ClearAllImplements();
        Assert.Empty(veiculo.Drawable.Implements);
    }

    [Fact]
    public void OneVehicleIsHiddenOrRemovedAndTheSelectedVehiclesSectionIsSwitched()
    {
        var mapa = NovoMapa();
        var trator = new IdentidadeDispositivo("trator");
        var colheitadeira = new IdentidadeDispositivo("colheitadeira");
        mapa.AddVehicle(Veiculo(trator, 0));
        mapa.AddVehicle(Veiculo(colheitadeira, 1));
        mapa.CreateVehicleImplement(Implemento(trator));
        var veiculos = mapa.LayerVehicles.Vehicles;

        mapa.ShowHideSpecificVehicle(colheitadeira, false);
        // Shown follows the order in which vehicles were added: trator first, colheitadeira
        // second.
        Assert.Equal([true, false], veiculos.Select(v => v!.Shown));

        mapa.SetStatusFromSectionFromSelectedVehicle(0, 1, false);
        // Repeating the same call leaves section 1 off, so the call sets the status instead of
        // toggling it.
        mapa.SetStatusFromSectionFromSelectedVehicle(0, 1, false);
        Assert.Equal([true, false, true], veiculos[0]!.Drawable.Implements[0].Status);

        mapa.RemoveSpecificVehicle(trator);
        Assert.False(mapa.VehiclesIndexDictionary.ContainsKey(trator));
        mapa.ShowHideSpecificVehicle(colheitadeira, true);
        // The index is read again from the dictionary after the removal instead of being reused
        // from before.
        Assert.True(veiculos[mapa.VehiclesIndexDictionary[colheitadeira]]!.Shown);
    }
}
