using System;
using System.Collections.Generic;
using System.Linq;
using Solribex.Maquina.Dispositivos;

namespace Solribex.Maquina.Controladores.Guide.Core.Modelo
{
    /// <summary>
    /// The geometry that the guide's indicators rest on.
    /// </summary>
    public static class CalculosGuia
    {
        public const double RaioTerraMetros = 6371000;

        /// <summary>
        /// Great-circle (haversine) distance between two positions, in metres.
        /// </summary>
        public static double DistanciaMetros(Posicao a, Posicao b)
        {
            var dLat = Radianos(b.LatitudeArcMeasurement - a.LatitudeArcMeasurement);
            var dLon = Radianos(b.LongitudeArcMeasurement - a.LongitudeArcMeasurement);
            var h = Math.Pow(Math.Sin(dLat / 2), 2)
                + Math.Cos(Radianos(a.LatitudeArcMeasurement)) * Math.Cos(Radianos(b.LatitudeArcMeasurement)) * Math.Pow(Math.Sin(dLon / 2), 2);
            return 2 * RaioTerraMetros * Math.Asin(Math.Sqrt(h));
        }

        /// <summary>
        /// Perimeter of a closed contour, in metres.
        /// </summary>
        public static double PerimetroMetros(IReadOnlyList<Posicao> contorno)
        {
            return contorno.Count < 2 ? 0 : contorno.Select((p, i) => DistanciaMetros(p, contorno[(i + 1) % contorno.Count])).Sum();
        }

        /// <summary>
        /// Area of a closed contour, in square metres: the shoelace formula on the contour projected
        /// onto a plane at its mean latitude.
        /// </summary>
        public static double AreaMetrosQuadrados(IReadOnlyList<Posicao> contorno)
        {
            if (contorno.Count < 3)
            {
                return 0;
            }
            var escalaLon = Math.Cos(Radianos(contorno.Average(p => p.LatitudeArcMeasurement)));
            double X(Posicao p) => Radianos(p.LongitudeArcMeasurement) * escalaLon * RaioTerraMetros;
            double Y(Posicao p) => Radianos(p.LatitudeArcMeasurement) * RaioTerraMetros;
            var soma = contorno.Select((p, i) => X(p) * Y(contorno[(i + 1) % contorno.Count]) - X(contorno[(i + 1) % contorno.Count]) * Y(p)).Sum();
            return Math.Abs(soma) / 2;
        }

        private static double Radianos(double graus) => graus * Math.PI / 180;
    }
}
