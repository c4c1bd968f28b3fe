/*
 * Maps a float value to a color or a paint by scanning an ordered collection of Legenda bands,
 * each with a MaxValue and a Color. The constructor checks the value range and stores the bounds,
 * the level count and the fill flag, then calls CreateDataAscendingColorLegend before any lookup
 * can run.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Solribex.Apresentacao.Graficos.Relatorio.Strategies;
using Solribex.Validation;
using Paint = Solribex.Mathematics.Model.Drawing.Paint;
namespace Solribex.Maquina.Cadastro.Mapas.Legendas;

public partial class LegendaExample : Solribex.Mathematics.Model.Drawing.LegendWithPaint
{
    private readonly Solribex.Mathematics.Model.Drawing.Color endColor;
    private readonly float endData;
    private readonly bool fill;
    private readonly int levels;
    private Solribex.Mathematics.Model.Drawing.Color color;
    private float data;
    private Collection<Legenda> legendas = new();

    public LegendaExample(
        Solribex.Mathematics.Model.Drawing.Color initialColor,
        Solribex.Mathematics.Model.Drawing.Color endColor,
        float initialValue,
        float endValue,
        int levels,
        bool fill = false
    )
    {
        // Equal or reversed bounds, such as 5 and 5, fail this check before any field is set.
        Requires.Argument(initialValue < endValue, "Initial value less than end value");
        color = initialColor;
        this.endColor = endColor;
        data = initialValue;
        endData = endValue;
        this.levels = levels;
        this.fill = fill;
        CreateDataAscendingColorLegend();
    }

    public Solribex.Mathematics.Model.Drawing.Color GetColor(float value)
    {
        // Only the first levels - 1 bands are tested, using strict less-than. With bands capped at
        // 10 and 20 and levels set to 3, the value 15 fails at 10 and passes at 20, so the second
        // color is returned.
        for (var i = 0;i < levels - 1;i++)
        {
            if (value < legendas[i].MaxValue)
                return legendas[i].Color;
        }

        // Values at or above every tested MaxValue, such as 25 in that example, take the last
        // band's color.
        return legendas.Last().Color;
    }

    public Paint GetPaint(float value)
    {
        // Uses the same band choice as GetColor, and every Paint gets the constructor's fill flag.
        for (var i = 0;i < levels - 1;i++)
        {
            if (value < legendas[i].MaxValue)
                return new Paint(1.0f, legendas[i].Color, fill);
        }

        return new Paint(1.0f, legendas.Last().Color, fill);
    }
}
