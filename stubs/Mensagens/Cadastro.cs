// Stand-in for the maker's framework (Solribex.Maquina.Cadastro.Dominio*): the collections that a
// map layer is built from, the working device and its controller.
using Solribex.Dominio.Mensagens.ModuloCapacidade.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosAplicando.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.Sensores.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.ApontamentosAlarme.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.ApontamentosAlarmeResumido.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDeTrabalho.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinua.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinuaResumida.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitente.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitenteResumida.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontual.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontualResumida.Dados;
using Solribex.Mathematics.Model.Drawing;
using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarme
{
    public record ColecaoApontamentoAlarme(IdentidadeDispositivoAplicando Identidade, IReadOnlyList<ApontamentoAlarme> Alarmes, IdentidadeSensor? IdentidadeSensor, bool Visivel, LegendWithPaint Legenda);
}

namespace Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarmeResumido
{
    public record ColecaoApontamentoAlarmeResumido(IdentidadeDispositivoAplicando Identidade, IReadOnlyList<ApontamentoAlarmeResumido> Alarmes, bool Visivel, LegendWithPaint Legenda);
}

namespace Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasPontual
{
    public record ColecaoTelemetriaPontual(IdentidadeDispositivoAplicando Identidade, IReadOnlyList<TelemetriaPontual> Telemetrias, IdentidadeSensor? IdentidadeSensor, bool Visivel, LegendWithPaint Legenda);
}

namespace Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasPontualResumida
{
    public record ColecaoTelemetriaPontualResumida(IdentidadeDispositivoAplicando Identidade, IReadOnlyList<TelemetriaPontualResumida> Telemetrias, IdentidadeSensor? IdentidadeSensor, bool Visivel, LegendWithPaint Legenda);
}

namespace Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasIntermitente
{
    public record ColecaoTelemetriaIntermitente(IdentidadeDispositivoAplicando Identidade, IReadOnlyList<TelemetriaIntermitente> Telemetrias, IdentidadeSensor? IdentidadeSensor, bool Visivel, LegendWithPaint Legenda);
}

namespace Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasIntermitenteResumida
{
    public record ColecaoTelemetriaIntermitenteResumida(IdentidadeDispositivoAplicando Identidade, IReadOnlyList<TelemetriaIntermitenteResumida> Telemetrias, IdentidadeSensor? IdentidadeSensor, bool Visivel, LegendWithPaint Legenda);
}

namespace Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasContinua
{
    /// <summary>
    /// LegendaSecao: the legend colours each section by its own values rather than by the reading's averages.
    /// </summary>
    public record ColecaoTelemetriaContinua(IdentidadeDispositivoAplicando Identidade, IReadOnlyList<TelemetriaContinuaGeometria> Telemetrias, IdentidadeSensor? IdentidadeSensor, bool Visivel, LegendWithPaint Legenda, bool LegendaSecao = false);
}

namespace Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasContinuaResumida
{
    public record ColecaoTelemetriaContinuaResumida(IdentidadeDispositivoAplicando Identidade, IReadOnlyList<TelemetriaContinuaResumidaGeometria> Telemetrias, IdentidadeSensor? IdentidadeSensor, bool Visivel, LegendWithPaint Legenda);
}

namespace Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.DispositivosTrabalhando
{
    public record DispositivoTrabalhando(IdentidadeDispositivo Identidade, StatusDispositivoTrabalhando Status);

    public record StatusDispositivoTrabalhando(StatusSensorPosicao StatusSensorPosicao);

    public record StatusSensorPosicao(Position2D Posicao, float Heading);
}

namespace Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.Controladores
{
    /// <summary>
    /// The controller of an implement mounted on the device that its identity names.
    /// </summary>
    public record Controlador(IdentidadeDispositivoControlando Identidade, ConfiguracaoControlador ConfiguracaoControlador);

    public record ConfiguracaoControlador(SessaoDeTrabalho SessaoDeTrabalho);
}
