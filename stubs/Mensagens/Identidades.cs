// Stand-in for the maker's framework (Solribex.Dominio.* and Solribex.Maquina.* messages): the
// identities. They are dictionary keys built anew by each message, so they compare by value.
namespace Solribex.Dominio.Mensagens.ModuloCapacidade.Dados
{
    public record IdentidadeDispositivo(string Codigo);
}

namespace Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados
{
    public record IdentidadeDispositivoControlando(Solribex.Dominio.Mensagens.ModuloCapacidade.Dados.IdentidadeDispositivo IdentidadeDispositivo);
}

namespace Solribex.Maquina.Mensagens.ModuloControlador.DispositivosAplicando.Dados
{
    public record IdentidadeDispositivoAplicando(string Codigo);

    /// <summary>
    /// The identity of one alarm or telemetry record: the device that applied it and, for an alarm, which alarm.
    /// </summary>
    public record IdentidadeRegistroOperacao(
        IdentidadeDispositivoAplicando IdentidadeDispositivoAplicando,
        Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloVeiculo.Alarmes.IdentidadeAlarme? IdentidadeAlarme = null);
}

namespace Solribex.Maquina.Mensagens.ModuloControlador.Sensores.Dados
{
    public record IdentidadeSensor(string Codigo);

    public record ValorSensor(IdentidadeSensor? IdentidadeSensor = null, float Valor = 0f);
}

namespace Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloVeiculo.Alarmes
{
    public record IdentidadeAlarme(string Codigo);

    public static class FabricaIdentidadeAlarmeVeiculo
    {
        /// <summary>
        /// The alarm that the operator raises to plant a flag on the map.
        /// </summary>
        public static IdentidadeAlarme Bandeira { get; } = new("Bandeira");
    }
}
