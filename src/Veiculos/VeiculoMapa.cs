/*
 * Pairs a working device with its controllers, but only after checking that every controller
 * points to the same device identity and that this identity equals the device's own. The
 * constructor is private, so instances come only from CreateVehicle. The true flag in Obsolete
 * turns any use of this class into a compile error.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.DispositivosTrabalhando;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.Controladores;

namespace Solribex.Maquina.Cadastro.Mapas.Veiculos;

[Obsolete("This class is no longer used, bind both Veicle and Implements from component", true)]
public class VeiculoMapa
{
    /// <summary>
    /// Private so the identity checks in CreateVehicle cannot be skipped.
    /// </summary>
    private VeiculoMapa(DispositivoTrabalhando vehicle, IEnumerable<Controlador> controladores)
    {
        Vehicle = vehicle;
        Controladores = new ObservableCollection<Controlador>(controladores);
    }

    [Obsolete("This class is no longer used, bind both Veicle and Implements from component", true)]
    public static VeiculoMapa CreateVehicle(DispositivoTrabalhando dispositivo,
                                            IEnumerable<Controlador> controladores)
    {
        if (dispositivo == null)
        {
            throw new Exception("Dispositivo entrou nulo");
        }
        // Reuses the array when one is passed, so the sequence is enumerated only once.
        var controllers = controladores as Controlador[] ?? controladores.ToArray();
        if (!controllers.Any())
        {
            // With no controllers there is nothing to match, so the device is accepted alone.
            return new VeiculoMapa(dispositivo, controllers);
        }
        // Each controller is compared with the first; identities A, A, B throw here.
        if (controllers.Any(c => c.Identidade.IdentidadeDispositivo != controllers[0].Identidade.IdentidadeDispositivo))
        {
            throw new Exception("Um dos controladores enviados não tem a mesma identidade dispositivo");
        }
        // Since all controllers agree by now, checking the first against the device covers them
        // all.
        return dispositivo.Identidade == controllers[0].Identidade.IdentidadeDispositivo ?
            new VeiculoMapa(dispositivo, controllers) :
            throw new Exception("O dispositivo e um dos controladores não tem a mesma identidade dispositivo");
    }

    public DispositivoTrabalhando Vehicle { get; }
    public ObservableCollection<Controlador> Controladores { get; }
}
