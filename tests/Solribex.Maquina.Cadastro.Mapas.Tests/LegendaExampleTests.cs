/*
 * Checks that the example legend maps values to colours in equal buckets running from the low
 * colour to the high colour, clamps values past the top, paints with that colour, and refuses a
 * range that does not ascend.
 */
using Solribex.Maquina.Cadastro.Mapas.Legendas;
using static Solribex.Maquina.Cadastro.Mapas.Tests.Dados;

namespace Solribex.Maquina.Cadastro.Mapas.Tests;

public class LegendaExampleTests
{
    [Fact]
    public void AscendingLegendGivesEachBucketItsColour()
    {
        // From 0 to 100 in 5 buckets, each bucket is 20 wide: 19.9 is green, 20 and 39.9 share the
        // second colour, 40 begins the third, and 80 begins the red fifth.
        var legenda = new LegendaExample(Verde, Vermelho, 0f, 100f, 5, fill: true);

        Assert.Equal(Verde, legenda.GetColor(19.9f));
        var segundo = legenda.GetColor(20f);
        Assert.NotEqual(Verde, segundo);
        Assert.NotEqual(Vermelho, segundo);
        Assert.Equal(segundo, legenda.GetColor(39.9f));
        Assert.NotEqual(segundo, legenda.GetColor(40f));
        Assert.Equal(Vermelho, legenda.GetColor(80f));
        // 1000 lies past the range's top and is expected to stay red.
        Assert.Equal(Vermelho, legenda.GetColor(1000f));

        var paint = legenda.GetPaint(50f);
        // The paint has width 1, takes fill from the constructor and uses the colour GetColor
        // gives for the same value.
        Assert.Equal(1f, paint.Width);
        Assert.True(paint.Fill);
        Assert.Equal(legenda.GetColor(50f), paint.Color);
    }

    [Fact]
    public void RangeThatDoesNotAscendIsRefused()
    {
        // A range whose minimum equals its maximum is expected to throw exactly ArgumentException.
        Assert.Throws<ArgumentException>(() => new LegendaExample(Verde, Vermelho, 50f, 50f, 5));
    }
}
