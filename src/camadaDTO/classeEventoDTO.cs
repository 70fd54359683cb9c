/*
 * Carries one event. DataEvento is the day the date filters use, and HoraEvento is a full DateTime
 * that keeps both date and time.
 */
using System;

namespace camadaDTO
{
    /// <summary>
    /// Event (Evento table).
    /// </summary>
    public class classeEventoDTO
    {
        public int CodEvento { get; set; }
        public DateTime DataEvento { get; set; }
        public DateTime HoraEvento { get; set; }
        public string NomeColaborador { get; set; }
        public string DescricaoEvento { get; set; }
    }
}
