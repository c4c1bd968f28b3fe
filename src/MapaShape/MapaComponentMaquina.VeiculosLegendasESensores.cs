/*
 * Turns machine-domain messages into changes on the map's layers. Telemetry collections become
 * polygons and sensor values on the KD-tree primitive layer, and working devices and controllers
 * become vehicles and implements on the vehicle layer. Two dictionaries link domain identities to
 * layer positions, so later calls depend on earlier ones:
 * CriarOuReemplazarTelemetriaContinuaResumida must register an identity before
 * AddTelemetriaContinuaResumida can append to it, and AddVehicle must register a device before
 * implement, show/hide or remove calls find it. Most changes end with InvalidateDrawMapa, passing
 * true after vehicle or implement changes and false after telemetry data or legend changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Solribex.Maquina.Cadastro.Mapas.MapaShape;

using Solribex.Apresentacao.Graficos.MapaShape;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.DispositivosTrabalhando;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.Controladores;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarme;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.ApontamentosAlarmeResumido;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasContinuaResumida;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasIntermitente;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasPontual;
using Solribex.Maquina.Cadastro.DominioOperacao.Mensagens.TelemetriasPontualResumida;
using Solribex.Mathematics.Model.Drawing;
using Solribex.Mathematics.Model.Geographic;

public partial class MapaComponentMaquina : MapaComponent
{
    /// <summary>
    /// Builds one polygon and one Sensors entry per telemetry in the same order, so polygon i is
    /// drawn with the values in Sensors i. It then creates or reuses the layer recorded for the
    /// collection's Identidade and records a new layer's position on first use.
    /// </summary>
    public void CriarOuReemplazarTelemetriaContinuaResumida(ColecaoTelemetriaContinuaResumida colecaoTelemetriasContinuaResumida)
    {
        // Se a coleção de entrada for nula ou não contiver dados válidos, termine o método.
        if (colecaoTelemetriasContinuaResumida?.Telemetrias == null)
        {
            return;
        }

        // Each geometry is used as given; its order must match the sensors list built next.
        var polygonsGeometry = new Collection<GeoPolygon2D>(
            colecaoTelemetriasContinuaResumida.Telemetrias.Select(t => t.Geometria).ToArray()
        );

        // Each Sensors wraps the Valor of every section average of one telemetry, keeping the
        // MediaSensoresSecao order, which is what sensorIndex below points into.
        var sensors = new Collection<Sensors>(
            colecaoTelemetriasContinuaResumida.Telemetrias.Select(x =>
                new Sensors(x.MediaSensoresSecao.Select(y => y.Valor))).ToArray()
        );
        
        // Define o ponto de referência se ainda não existir
        if (polygonsGeometry.Count > 0)
        {
            // The first point of the first polygon becomes the reference position only when none
            // is set yet. If the position is still null after this call, the method leaves before
            // any layer is created or any dictionary entry is made. An empty Telemetrias list
            // skips this check and still reaches layer creation, with empty arrays.
            this.UpdateReferencePositionIfNull(polygonsGeometry[0].GeoPolyLine2D.Points[0]);
            if (this.CurrentReferencePosition == null) return;
        }

        // Position of the collection's chosen sensor within the first telemetry's section
        // averages, defaulting to 0. For example, if the identities there are A, B, C and
        // IdentidadeSensor is B, sensorIndex becomes 1; if none match, it stays 0.
        int sensorIndex = 0;
        if (colecaoTelemetriasContinuaResumida.Telemetrias.Any())
        {
            var sensorValues = colecaoTelemetriasContinuaResumida.Telemetrias[0].MediaSensoresSecao
                .Select((a, i) => new Tuple<Solribex.Maquina.Mensagens.ModuloControlador.Sensores.Dados.ValorSensor, int>(a, i));

            foreach (var tupleItem in sensorValues)
            {
                // Only the first match counts, because the loop breaks on it; entries for other
                // sensors are skipped.
                if (tupleItem.Item1.IdentidadeSensor != colecaoTelemetriasContinuaResumida.IdentidadeSensor)
                    continue;

                sensorIndex = tupleItem.Item2;
                break;
            }
        }
        
        // A value of -1 marks an identity that has no layer yet; any other value is the index
        // stored by an earlier call.
        var savedIndex = IndexTelemetriaContinuaResumidoDictionary.GetValueOrDefault(colecaoTelemetriasContinuaResumida.Identidade, -1);
        
        // 1. Reutiliza um layer existente se a identidade já existir no dicionário.
        // 2. Cria um novo layer e armazena o índice no dicionário se for a primeira vez.
        this.LayerPrimitiveKdTree.CriarLayerKdTreePolygonResumido(
            polygonsGeometry.ToArray(),
            sensors.ToArray(),
            true,
            colecaoTelemetriasContinuaResumida.Visivel,
            sensorIndex,
            colecaoTelemetriasContinuaResumida.Legenda,
            savedIndex
        );

        // The index stored is Count - 1 of LayerPolygonoKdTreeTelemetriaContinuaResumida after
        // creation, meaning the last layer in that list. If the list held 2 layers before the
        // call, the identity maps to 2.
        if (savedIndex < 0)
        {
            this.IndexTelemetriaContinuaResumidoDictionary.Add(colecaoTelemetriasContinuaResumida.Identidade, this.LayerPrimitiveKdTree.LayerPolygonoKdTreeTelemetriaContinuaResumida.Count - 1);
        }

        this.InvalidateDrawMapa(false);
    }
    
    /// <summary>
    /// Appends polygons to a layer that CriarOuReemplazarTelemetriaContinuaResumida already
    /// registered. Only the first element's IdentidadeDispositivoAplicando selects the layer, so
    /// every element of the array goes into that same layer.
    /// </summary>
    public void AddTelemetriaContinuaResumida(Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinuaResumida.Dados.TelemetriaContinuaResumidaGeometria[] telemetriaContinuaResumida)
    {
        if (telemetriaContinuaResumida == null || telemetriaContinuaResumida.Length == 0)
        {
            return;
        }

        // Busca o índice do layer diretamente no dicionário pela IdentidadeDispositivoAplicando
        if(!this.IndexTelemetriaContinuaResumidoDictionary.TryGetValue(telemetriaContinuaResumida[0].Identidade.IdentidadeDispositivoAplicando, out int indexLayerContinuaResumida))
        {
            // Reached when no create call has stored this identity as a key; nothing is added in
            // that case.
            throw new Exception("The layer Telemetria Continua Resumida from the dictionary key was not found");
        }
        
        // Each polygon is rebuilt from the geometry's GeoPolyLine2D, while the create path takes
        // Geometria as it is.
        var polygonsGeometry = new Collection<GeoPolygon2D>(
            telemetriaContinuaResumida.Select(t => new GeoPolygon2D(t.Geometria.GeoPolyLine2D)).ToArray()
        );
        
        var sensors = new Collection<Sensors>(
            telemetriaContinuaResumida.Select(x =>
                new Sensors(x.MediaSensoresSecao.Select(y => y.Valor))).ToArray()
        );
        
        // Define o ponto de referência a partir do primeiro polígono
        // Unlike the create path, this does not return when the reference position stays unset.
        this.UpdateReferencePositionIfNull(polygonsGeometry[0].GeoPolyLine2D.Points[0]);

        // The polygons and sensors are passed as paired collections, so polygon i is drawn with
        // the values in Sensors i.
        this.LayerPrimitiveKdTree.AddToLayerTelemetriaKdTreePolygonResumido(indexLayerContinuaResumida, polygonsGeometry, sensors);

        this.InvalidateDrawMapa(false);
    }
    
    /// <summary>
    /// Changes the state of one section on one implement of the selected vehicle. It redraws with
    /// true only when the requested status differs from the current one, and does nothing when no
    /// vehicle is selected.
    /// </summary>
    public void SetStatusFromSectionFromSelectedVehicle(int implementIndex, int sectionIndex, bool status)
    {
        // Alteração de estado apenas se o status atual da seção for diferente do desejado
        if (this.LayerVehicles.SelectedVehicle == null ||
            this.LayerVehicles.SelectedVehicle.Drawable.Implements[implementIndex].GetCurrentStatusFromSection(sectionIndex) == status)
        {
            return;
        }

        this.LayerVehicles.SetStatusFromSectionFromSelectedVehicle(implementIndex, sectionIndex, status);
        this.InvalidateDrawMapa(true);
    }

    /// <summary>
    /// Only the position and heading reach the base map, and the identity is indexed at the new
    /// vehicle's slot; a null vehicle is ignored.
    /// </summary>
    public void AddVehicle(DispositivoTrabalhando vehicle)
    {
        if (vehicle == null)
            return;
        
        // The base call adds the vehicle to the vehicle layer, so the count read on the next line
        // already includes it.
        base.AddVehicle(vehicle.Status.StatusSensorPosicao.Posicao, vehicle.Status.StatusSensorPosicao.Heading);
        // Maps the identity to the last vehicle slot. Dictionary.Add throws ArgumentException for
        // an identity that is already present, and by then the vehicle has already been added to
        // the map.
        this.VehiclesIndexDictionary.Add(vehicle.Identidade, this.LayerVehicles.Vehicles.Count - 1);
    }

    /// <summary>
    /// Attaches an implement to the vehicle registered under the controller's device identity, then
    /// resets the default zoom from the total section width. A null controller or an unregistered
    /// device returns without changing anything.
    /// </summary>
    public void CreateVehicleImplement(Controlador implement)
    {
        // Delega a criação do implemento para a camada de Vehicles
        // via índice do veículo no dictionary
        if (implement == null)
        {
            return;
        }

        // Obtém o índice do veículo a partir do dictionary usando a identidade
        if (!this.VehiclesIndexDictionary.TryGetValue(implement.Identidade.IdentidadeDispositivo, out int vehicleIndex))
        {
            return;
        }

        // Widths are narrowed to float, in Secoes order.
        var sectionWidths = implement.ConfiguracaoControlador.SessaoDeTrabalho.Secoes.Select(s => (float)s.Largura.Value).ToArray();
        
        // The offset, width and status arrays are all projected from Secoes in one order, so index
        // i in each describes section i.
        this.LayerVehicles.CreateVehicleImplement(
            vehicleIndex,
            implement.ConfiguracaoControlador.SessaoDeTrabalho.Deslocamento,
            implement.ConfiguracaoControlador.SessaoDeTrabalho.Secoes.Select(s => 
                s.Deslocamento).ToArray(),
            sectionWidths,
            implement.ConfiguracaoControlador.SessaoDeTrabalho.Secoes.Select(s => s.Status).ToArray()
        );
        
        var widthAllSections = sectionWidths.Sum();
        
        // The default zoom is inversely proportional to the total working width. For example, 4
        // sections of 2.5 give 10, so ZoomValueDefault becomes 30. With no sections the sum is 0,
        // and float division by zero yields infinity rather than throwing.
        this.ZoomValueDefault = 300 / widthAllSections;
        
        this.InvalidateDrawMapa(true);
    }
    
    /// <summary>
    /// Removes implements from the vehicle layer only; VehiclesIndexDictionary keeps every vehicle
    /// entry.
    /// </summary>
    public void ClearAllImplements()
    {
        this.LayerVehicles.RemoveAllImplements();
        this.InvalidateDrawMapa(false);
    }
    
    /// <summary>
    /// Shows or hides one registered vehicle, then leaves navigation mode, recenters and turns
    /// perspective off, in that order. A null or unknown identity returns before the view is
    /// touched.
    /// </summary>
    public void ShowHideSpecificVehicle(Solribex.Dominio.Mensagens.ModuloCapacidade.Dados.IdentidadeDispositivo identidadeDispositivo, bool show)
    {
        if (identidadeDispositivo == null)
        {
            return;
        }

        if(!this.VehiclesIndexDictionary.TryGetValue(identidadeDispositivo, out int vehicleIndex))
            return;
        
        this.LayerVehicles.ShowHideSpecificVehicle(vehicleIndex, show);
        this.SetNavigationMode(false);
        this.Centralize();
        this.SetPerspectiveMode(false);
    }
    
    /// <summary>
    /// Forwards the flag only and does not request a redraw.
    /// </summary>
    public void SetUpdateSelectedVehicleFloorLines(bool update)
    {
        this.LayerVehicles.SetUpdateSelectedVehicleFloorLines(update);
    }

    /// <summary>
    /// Removes the vehicle at the registered slot, resets the view as ShowHideSpecificVehicle does,
    /// and deletes the dictionary entry last. Indices stored for other vehicles are left as they
    /// are.
    /// </summary>
    public void RemoveSpecificVehicle(Solribex.Dominio.Mensagens.ModuloCapacidade.Dados.IdentidadeDispositivo identidadeDispositivo)
    {
        if (identidadeDispositivo == null)
        {
            return;
        }

        if(!this.VehiclesIndexDictionary.TryGetValue(identidadeDispositivo, out int vehicleIndex))
            return;

        this.LayerVehicles.RemoveSpecificVehicle(vehicleIndex);
        this.SetNavigationMode(false);
        this.Centralize();
        this.SetPerspectiveMode(false);
        this.VehiclesIndexDictionary.Remove(identidadeDispositivo);
    }

    /// <summary>
    /// Each SetNewLegenda method replaces the legend of the layer at index within one telemetry
    /// kind, then redraws with false. The index is the layer's position in that kind's list, not a
    /// domain identity.
    /// </summary>
    public void SetNewLegendaTelemetriaApontamentoAlarme(LegendWithPaint newLegenda, int index)
    {
        this.LayerPrimitiveKdTree.SetSpecificLegendToApontamentoAlarmeLayer(index, newLegenda);
        this.InvalidateDrawMapa(false);
    }
    
    public void SetNewLegendaTelemetriaPontual(LegendWithPaint newLegenda, int index)
    {
        this.LayerPrimitiveKdTree.SetSpecificLegendToTelemetriaPontualLayer(index, newLegenda);
        this.InvalidateDrawMapa(false);
    }
    
    public void SetNewLegendaTelemetriaApontamentoAlarmeResumido(LegendWithPaint newLegenda, int index)
    {
        this.LayerPrimitiveKdTree.SetSpecificLegendToApontamentoAlarmeResumidoLayer(index, newLegenda);
        this.InvalidateDrawMapa(false);
    }
    
    public void SetNewLegendaTelemetriaPontualResumido(LegendWithPaint newLegenda, int index)
    {
        this.LayerPrimitiveKdTree.SetSpecificLegendToTelemetriaPontualResumidaLayer(index, newLegenda);
        this.InvalidateDrawMapa(false);
    }
    
    public void SetNewLegendaTelemetriaIntermitente(LegendWithPaint newLegenda, int index)
    {
        this.LayerPrimitiveKdTree.SetSpecificLegendToTelemetriaIntermitenteLayer(index, newLegenda);
        this.InvalidateDrawMapa(false);
    }
    
    public void SetNewLegendaTelemetriaIntermitenteResumida(LegendWithPaint newLegenda, int index)
    {
        this.LayerPrimitiveKdTree.SetSpecificLegendToTelemetriaIntermitenteResumidaLayer(index, newLegenda);
        this.InvalidateDrawMapa(false);
    }
    
    public void SetNewLegendaTelemetriaContinua(LegendWithPaint newLegenda, int index)
    {
        this.LayerPrimitiveKdTree.SetSpecificLegendToTelemetriaContinuaLayer(index, newLegenda);
        this.InvalidateDrawMapa(false);
    }
    
    /// <summary>
    /// Same pattern as the other legend setters, applied to the layers that
    /// CriarOuReemplazarTelemetriaContinuaResumida indexes.
    /// </summary>
    public void SetNewLegendaTelemetriaContinuaResumida(LegendWithPaint newLegenda, int index)
    {
        this.LayerPrimitiveKdTree.SetSpecificLegendToTelemetriaContinuaResumidaLayer(index, newLegenda);
        this.InvalidateDrawMapa(false);
    }
    
    /// <summary>
    /// Recomputes which sensor colours the alarm layer at index. It uses the same first-match
    /// search as the create path, over the first alarm's ColecaoValorSensor, and falls back to 0
    /// when nothing matches or there are no alarms.
    /// </summary>
    public void SetNewSensorIndexApontamentoAlarme(ColecaoApontamentoAlarme apontamentoAlarme, int index)
    {
        // Verifica argumentos nulos
        //Lança exceção caso o identificador de apontamento de alarme seja nulo
        Solribex.Validation.Requires.NotNull(apontamentoAlarme, nameof(apontamentoAlarme));
        
        // Índice do sensor selecionado que será usado para definir o grid de cor apresentado no mapa
        int sensorIndex = 0;

        if (apontamentoAlarme.Alarmes.Any())
        {
            var sensorValues = apontamentoAlarme.Alarmes[0].ColecaoValorSensor
                .Select((a, i) => new Tuple<Solribex.Maquina.Mensagens.ModuloControlador.Sensores.Dados.ValorSensor, int>(a, i));

            foreach (var tupleItem in sensorValues)
            {
                if (tupleItem.Item1.IdentidadeSensor != apontamentoAlarme.IdentidadeSensor)
                    continue;

                sensorIndex = tupleItem.Item2;
                break;
            }
        }

        // The layer index and the sensor index are separate values: the first picks the layer, the
        // second picks the value column within it.
        this.LayerPrimitiveKdTree.SetSpecificSensorIndexToApontamentoAlarmeLayer(index, sensorIndex);
        this.InvalidateDrawMapa(false);
    }
    
    /// <summary>
    /// The argument is only checked for null. The summarised alarm layer is always set to sensor
    /// index 0, whatever the collection holds.
    /// </summary>
    public void SetNewSensorIndexApontamentoAlarmeResumido(ColecaoApontamentoAlarmeResumido apontamentoAlarme, int index)
    {
        // Verifica argumentos nulos
        //Lança exceção caso o identificador de apontamento de alarme seja nulo
        Solribex.Validation.Requires.NotNull(apontamentoAlarme, nameof(apontamentoAlarme));

        this.LayerPrimitiveKdTree.SetSpecificSensorIndexToApontamentoAlarmeResumidoLayer(index, 0);
        this.InvalidateDrawMapa(false);
    }
    
    /// <summary>
    /// Same search as the alarm version, using the first telemetry's ColecaoValorSensor and
    /// IdentidadeSensor; 0 is used when the list is empty or has no match.
    /// </summary>
    public void SetNewSensorIndexTelemetriaPontual(ColecaoTelemetriaPontual colecaoTelemetriasPontual, int index)
    {
        // Verifica argumentos nulos
        //Lança exceção caso o identificador de telemetria pontual seja nulo
        Solribex.Validation.Requires.NotNull(colecaoTelemetriasPontual, nameof(colecaoTelemetriasPontual));
        
        // Índice do sensor selecionado que será usado para definir o grid de cor apresentado no mapa
        int sensorIndex = 0;

        if (colecaoTelemetriasPontual.Telemetrias.Any())
        {
            var sensorValues = colecaoTelemetriasPontual.Telemetrias[0].ColecaoValorSensor
                .Select((a, i) => new Tuple<Solribex.Maquina.Mensagens.ModuloControlador.Sensores.Dados.ValorSensor, int>(a, i));

            foreach (var tupleItem in sensorValues)
            {
                if (tupleItem.Item1.IdentidadeSensor != colecaoTelemetriasPontual.IdentidadeSensor)
                    continue;

                sensorIndex = tupleItem.Item2;
                break;
            }
        }

        this.LayerPrimitiveKdTree.SetSpecificSensorIndexToTelemetriaPontualLayer(index, sensorIndex);
        this.InvalidateDrawMapa(false);
    }
    
    /// <summary>
    /// Same first-match search for the summarised point layer, with 0 as the fallback.
    /// </summary>
    public void SetNewSensorIndexTelemetriaPontualResumida(ColecaoTelemetriaPontualResumida colecaoTelemetriasPontualResumida, int index)
    {
        // Verifica argumentos nulos
        //Lança exceção caso o identificador de telemetria pontual seja nulo
        Solribex.Validation.Requires.NotNull(colecaoTelemetriasPontualResumida, nameof(colecaoTelemetriasPontualResumida));
        
        // Índice do sensor selecionado que será usado para definir o grid de cor apresentado no mapa
        int sensorIndex = 0;

        if (colecaoTelemetriasPontualResumida.Telemetrias.Any())
        {
            var sensorValues = colecaoTelemetriasPontualResumida.Telemetrias[0].ColecaoValorSensor
                .Select((a, i) => new Tuple<Solribex.Maquina.Mensagens.ModuloControlador.Sensores.Dados.ValorSensor, int>(a, i));

            foreach (var tupleItem in sensorValues)
            {
                if (tupleItem.Item1.IdentidadeSensor != colecaoTelemetriasPontualResumida.IdentidadeSensor)
                    continue;

                sensorIndex = tupleItem.Item2;
                break;
            }
        }

        this.LayerPrimitiveKdTree.SetSpecificSensorIndexToTelemetriaPontualResumidaLayer(index, sensorIndex);
        this.InvalidateDrawMapa(false);
    }
    
    /// <summary>
    /// Same first-match search for the intermittent layer at index, with 0 as the fallback,
    /// followed by a redraw with false.
    /// </summary>
    public void SetNewSensorIndexTelemetriaIntermitente(ColecaoTelemetriaIntermitente colecaoTelemetriasIntermitente, int index)
    {
        // Verifica argumentos nulos
        //Lança exceção caso o identificador de telemetria intermitente seja nulo
        Solribex.Validation.Requires.NotNull(colecaoTelemetriasIntermitente, nameof(colecaoTelemetriasIntermitente));

        // Índice do sensor selecionado que será usado para definir o grid de cor apresentado no mapa
        int sensorIndex = 0;

        if (colecaoTelemetriasIntermitente.Telemetrias.Any())
        {
            var sensorValues = colecaoTelemetriasIntermitente.Telemetrias[0].ColecaoValorSensor
                .Select((a, i) => new Tuple<Solribex.Maquina.Mensagens.ModuloControlador.Sensores.Dados.ValorSensor, int>(a, i));

            foreach (var tupleItem in sensorValues)
            {
                if (tupleItem.Item1.IdentidadeSensor != colecaoTelemetriasIntermitente.IdentidadeSensor)
                    continue;

                sensorIndex = tupleItem.Item2;
                break;
            }
        }

        this.LayerPrimitiveKdTree.SetSpecificSensorIndexToTelemetriaIntermitenteLayer(index, sensorIndex);
        this.InvalidateDrawMapa(false);
    }
}
