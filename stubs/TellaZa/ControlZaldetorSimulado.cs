// Stand-in (stubs/) del control OCX de la balanza Zaldetor, solo su lado de puntos de conexion:
// el control real (Windows, COM) no se activa bajo Mono. Acepta los sumideros que se le suscriben
// para _DZaldetorScaleEvents y puede disparar cualquiera de los cinco eventos con los argumentos dados.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using TellaZa;

namespace ControlZaldetorSimulado
{
    public class ControlZaldetor : IConnectionPointContainer, IConnectionPoint
    {
        public readonly Dictionary<int, _DZaldetorScaleEvents> Sumideros = new Dictionary<int, _DZaldetorScaleEvents>();
        private int siguienteCookie = 1;

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(_DZaldetorScaleEvents).GUID)
                throw new ArgumentException("El control no tiene punto de conexion para " + riid);
            ppCP = this;
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            pIID = typeof(_DZaldetorScaleEvents).GUID;
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            ppCPC = this;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = siguienteCookie++;
            Sumideros.Add(pdwCookie, (_DZaldetorScaleEvents)pUnkSink);
        }

        public void Unadvise(int dwCookie)
        {
            Sumideros.Remove(dwCookie);
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        // Disparo de los eventos del control hacia los sumideros suscritos
        public void Disparar(Action<_DZaldetorScaleEvents> evento)
        {
            foreach (_DZaldetorScaleEvents sumidero in Sumideros.Values.ToList())
                evento(sumidero);
        }
    }
}
