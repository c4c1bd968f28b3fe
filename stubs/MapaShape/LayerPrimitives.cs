// Stand-in for the maker's framework (Solribex.Apresentacao.Graficos.MapaShape.Layers): one layer's
// primitives, values, legend, sensor index and visibility. Nothing is drawn and no tree is built.
using Solribex.Apresentacao.Graficos.MapaShape.Layers.Mutable;
using Solribex.Mathematics.Model.Drawing;

namespace Solribex.Apresentacao.Graficos.MapaShape.Layers
{
    /// <summary>
    /// A layer: its primitives and their values, paired by position.
    /// </summary>
    public class LayerPrimitives<TPrimitive, TValue> : LayerMutableShapes
    {
        public List<TPrimitive> Primitives { get; } = [];

        public List<TValue> Values { get; } = [];

        /// <summary>
        /// The sections' on/off flags of each continuous telemetry reading.
        /// </summary>
        public List<bool[]> Status { get; } = [];

        /// <summary>
        /// The legend message of each summarised alarm.
        /// </summary>
        public List<string> Mensagens { get; } = [];

        /// <summary>
        /// A new layer with these primitives, appended when index is below 0, else put in the slot at index.
        /// </summary>
        public static LayerPrimitives<TPrimitive, TValue> CriarOuReemplazar(
            List<LayerPrimitives<TPrimitive, TValue>> layers,
            int index,
            IEnumerable<TPrimitive> primitives,
            IEnumerable<TValue>? values,
            bool isVisible,
            int sensorIndex,
            LegendWithPaint? legenda)
        {
            var layer = new LayerPrimitives<TPrimitive, TValue> { Visivel = isVisible, SensorIndex = sensorIndex, LegendaStrategy = legenda };
            layer.Add(primitives, values);
            if (index < 0) { layers.Add(layer); } else { layers[index] = layer; }
            return layer;
        }

        public void Add(IEnumerable<TPrimitive> primitives, IEnumerable<TValue>? values = null)
        {
            Primitives.AddRange(primitives);
            Values.AddRange(values ?? []);
        }

        public void RemoveAt(int index)
        {
            Primitives.RemoveAt(index);
            if (index < Values.Count) { Values.RemoveAt(index); }
        }

        public void Clear()
        {
            Primitives.Clear();
            Values.Clear();
            Status.Clear();
            Mensagens.Clear();
        }
    }
}

namespace Solribex.Apresentacao.Graficos.MapaShape.Layers.Mutable
{
    /// <summary>
    /// What a layer is drawn with: its legend, the sensor whose value picks the colour, and its visibility.
    /// </summary>
    public class LayerMutableShapes
    {
        public LegendWithPaint? LegendaStrategy { get; set; }

        public int SensorIndex { get; set; }

        public bool Visivel { get; set; } = true;
    }
}
