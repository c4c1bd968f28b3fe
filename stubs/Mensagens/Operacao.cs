// Stand-in for the maker's framework (Solribex.Maquina.Mensagens.ModuloOperacao): the alarm and
// telemetry records and the work session, as the map reads them.
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosAplicando.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.Sensores.Dados;
using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Maquina.Mensagens.ModuloOperacao.ApontamentosAlarme.Dados
{
    public record ApontamentoAlarme(IdentidadeRegistroOperacao Identidade, Position2D Geometria, IReadOnlyList<ValorSensor> ColecaoValorSensor);
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.ApontamentosAlarmeResumido.Dados
{
    public record ApontamentoAlarmeResumido(IdentidadeRegistroOperacao Identidade, Position2D Geometria, string MensagemLegenda, float Valor);
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontual.Dados
{
    public record TelemetriaPontual(IdentidadeRegistroOperacao Identidade, Position2D Geometria, IReadOnlyList<ValorSensor> ColecaoValorSensor);
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontualResumida.Dados
{
    public record TelemetriaPontualResumida(IdentidadeRegistroOperacao Identidade, IReadOnlyList<Position2D> Geometria, IReadOnlyList<ValorSensor> ColecaoValorSensor);
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitente.Dados
{
    public record TelemetriaIntermitente(IdentidadeRegistroOperacao Identidade, IReadOnlyList<Position2D> Geometria, IReadOnlyList<ValorSensor> ColecaoValorSensor);
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitenteResumida.Dados
{
    public record TelemetriaIntermitenteResumida(IdentidadeRegistroOperacao Identidade, IReadOnlyList<IReadOnlyList<Position2D>> Geometria, IReadOnlyList<ValorSensor> ColecaoValorSensor);
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinua.Dados
{
    /// <summary>
    /// One reading of a continuous telemetry: the implement's sections and the averages of their sensors.
    /// </summary>
    public record TelemetriaContinuaGeometria(IdentidadeRegistroOperacao Identidade, IReadOnlyList<SecaoTelemetriaContinua> Secoes, IReadOnlyList<ValorSensor> MediaSensoresSecao);

    public record SecaoTelemetriaContinua(GeoPolygon2D Geometria, bool Status, IReadOnlyList<ValorSensor> ColecaoValorSensor);
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinuaResumida.Dados
{
    public record TelemetriaContinuaResumidaGeometria(IdentidadeRegistroOperacao Identidade, GeoPolygon2D Geometria, IReadOnlyList<ValorSensor> MediaSensoresSecao);
}

namespace Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDeTrabalho.Dados
{
    public record SessaoDeTrabalho(float Deslocamento, IReadOnlyList<SecaoSessaoDeTrabalho> Secoes);

    public record SecaoSessaoDeTrabalho(float Deslocamento, Comprimento Largura, bool Status);

    /// <summary>
    /// A length in metres.
    /// </summary>
    public record Comprimento(double Value);
}
