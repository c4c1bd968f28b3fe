// Stand-in for the maker's framework (Solribex.Mathematics.Model.Drawing, the legend bucket and the
// screen and image devices). The devices are plain empty stand-ins: nothing is drawn.
namespace Solribex.Mathematics.Model.Drawing
{
    public readonly record struct Color(byte R, byte G, byte B, byte A = 255);

    public record Paint(float Width, Color Color, bool Fill);

    /// <summary>
    /// Gives the colour and the paint that a sensor value is drawn with.
    /// </summary>
    public interface LegendWithPaint
    {
        Color GetColor(float value);

        Paint GetPaint(float value);
    }
}

namespace Solribex.Apresentacao.Graficos.Relatorio.Strategies
{
    /// <summary>
    /// One bucket of a legend: values below <see cref="MaxValue"/> take <see cref="Color"/>.
    /// </summary>
    public record Legenda(Solribex.Mathematics.Model.Drawing.Color Color, float MaxValue);
}

namespace Solribex.Drawing.Application
{
    /// <summary>
    /// Stand-in for the image device; nothing is drawn.
    /// </summary>
    public class ImageFactory;
}

namespace Solribex.Drawing.Application.Screens.SinglePrecision
{
    /// <summary>
    /// Stand-in for the screen device; nothing is drawn.
    /// </summary>
    public class SinglePrecisionScreenFactory;
}
