/*
 * Builders for the inputs the tests hand to the map: a fresh map, a green-to-red legend, numbered
 * positions with lines and polygons made from them, named sensor values and device identities.
 */
using Solribex.Drawing.Application;
using Solribex.Drawing.Application.Screens.SinglePrecision;
using Solribex.Maquina.Cadastro.Mapas.Legendas;
using Solribex.Maquina.Cadastro.Mapas.MapaShape;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosAplicando.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.Sensores.Dados;
using Solribex.Mathematics.Model.Drawing;
using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Maquina.Cadastro.Mapas.Tests;

/// <summary>
/// Builds the inputs a caller hands to the map.
/// </summary>
internal static class Dados
{
    public static readonly Color Verde = new(0, 200, 0);
    public static readonly Color Vermelho = new(200, 0, 0);

    /// <summary>
    /// Each call builds a new map, so no state carries over between tests.
    /// </summary>
    public static MapaComponentMaquina NovoMapa() => new(new SinglePrecisionScreenFactory(), new ImageFactory());

    /// <summary>
    /// The same arguments as in LegendaExampleTests, where 0 to 100 in 5 steps gives buckets 20
    /// wide.
    /// </summary>
    public static LegendaExample NovaLegenda() => new(Verde, Vermelho, 0f, 100f, 5);

    /// <summary>
    /// Each step of i moves both coordinates by -0.001, so distinct i give distinct positions; for
    /// example P(2) is (-23.552, -47.432).
    /// </summary>
    public static Position2D P(int i) => new(-23.55 - i / 1000.0, -47.43 - i / 1000.0);

    /// <summary>
    /// A line from P(i) to P(i+1), so its first point is P(i), which the tests read back as [0].
    /// </summary>
    public static GeoPolyLine2D Linha(int i) => new[] { P(i), P(i + 1) }.ToPolyline();

    /// <summary>
    /// A triangle whose first vertex is P(i), the point the tests use to tell polygons apart.
    /// </summary>
    public static GeoPolygon2D Poligono(int i) => new(new[] { P(i), P(i + 1), P(i + 2) }.ToPolyline());

    /// <summary>
    /// Sensor values named s0, s1, … in order.
    /// </summary>
    public static ValorSensor[] Valores(params float[] valores) => valores.Select((v, i) => new ValorSensor(new IdentidadeSensor($"s{i}"), v)).ToArray();

    public static IdentidadeDispositivoAplicando Aplicando(string codigo) => new(codigo);

    /// <summary>
    /// The record carries no alarm identity; alarm tests set one with `with`.
    /// </summary>
    public static IdentidadeRegistroOperacao Registro(string codigo) => new(Aplicando(codigo));
}
