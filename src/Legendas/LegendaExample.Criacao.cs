using Solribex.Apresentacao.Graficos.Relatorio.Strategies;
using Color = Solribex.Mathematics.Model.Drawing.Color;
namespace Solribex.Maquina.Cadastro.Mapas.Legendas;

public partial class LegendaExample
{
    /// <summary>
    /// Fills the legend with one bucket per level, ascending: bucket i ends at
    /// initial value + (i + 1) * (end value - initial value) / levels, the last one at the end value,
    /// and its colour steps evenly from the initial colour to the end colour.
    /// </summary>
    private void CreateDataAscendingColorLegend()
    {
        var initialValue = data;
        var initialColor = color;
        for (var i = 0; i < levels; i++)
        {
            data = i == levels - 1 ? endData : initialValue + (i + 1) * (endData - initialValue) / levels;
            var step = levels > 1 ? (float)i / (levels - 1) : 0f;
            color = new Color(
                Interpolate(initialColor.R, endColor.R, step),
                Interpolate(initialColor.G, endColor.G, step),
                Interpolate(initialColor.B, endColor.B, step),
                Interpolate(initialColor.A, endColor.A, step));
            legendas.Add(new Legenda(color, data));
        }
    }

    private static byte Interpolate(byte from, byte to, float step) => (byte)MathF.Round(from + (to - from) * step);
}
