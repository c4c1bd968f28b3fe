// Stand-in for the maker's framework (Solribex.Apresentacao.Graficos.MapaShape.Layers): the vehicles
// on the map with their implements. Nothing is drawn; the first vehicle added stands in for the
// one picked on screen.
using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Apresentacao.Graficos.MapaShape.Layers;

public class LayerVehicles
{
    /// <summary>
    /// A removed vehicle leaves its slot empty, so the other vehicles keep their indexes.
    /// </summary>
    public List<Vehicle?> Vehicles { get; } = [];

    public Vehicle? SelectedVehicle { get; private set; }

    public bool UpdateSelectedVehicleFloorLines { get; private set; }

    public void AddVehicle(Position2D posicao, float heading)
    {
        var vehicle = new Vehicle(posicao, heading);
        Vehicles.Add(vehicle);
        SelectedVehicle ??= vehicle;
    }

    public void CreateVehicleImplement(int vehicleIndex, float deslocamento, float[] sectionOffsets, float[] widths, bool[] status)
        => Vehicles[vehicleIndex]!.Drawable.Implements.Add(new VehicleImplement(deslocamento, sectionOffsets, widths, status));

    public void RemoveAllImplements()
    {
        foreach (var vehicle in Vehicles) { vehicle?.Drawable.Implements.Clear(); }
    }

    public void ShowHideSpecificVehicle(int vehicleIndex, bool show) => Vehicles[vehicleIndex]!.Shown = show;

    public void SetUpdateSelectedVehicleFloorLines(bool update) => UpdateSelectedVehicleFloorLines = update;

    public void RemoveSpecificVehicle(int vehicleIndex)
    {
        if (SelectedVehicle == Vehicles[vehicleIndex]) { SelectedVehicle = null; }
        Vehicles[vehicleIndex] = null;
    }

    public void SetStatusFromSectionFromSelectedVehicle(int implementIndex, int sectionIndex, bool status)
        => SelectedVehicle!.Drawable.Implements[implementIndex].Status[sectionIndex] = status;
}

public class Vehicle(Position2D position, float heading)
{
    public Position2D Position { get; } = position;

    public float Heading { get; } = heading;

    public bool Shown { get; set; } = true;

    public VehicleDrawable Drawable { get; } = new();
}

public class VehicleDrawable
{
    public List<VehicleImplement> Implements { get; } = [];
}

/// <summary>
/// An implement behind the vehicle at Deslocamento, with its sections' offsets, widths and on/off status.
/// </summary>
public class VehicleImplement(float deslocamento, float[] sectionOffsets, float[] widths, bool[] status)
{
    public float Deslocamento { get; } = deslocamento;

    public float[] SectionOffsets { get; } = sectionOffsets;

    public float[] Widths { get; } = widths;

    public bool[] Status { get; } = status;

    public bool GetCurrentStatusFromSection(int sectionIndex) => Status[sectionIndex];
}
