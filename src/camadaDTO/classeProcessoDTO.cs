/*
 * Carries one case. The money fields are decimals that keep cents, such as 1500.50. DataFim is
 * free text: the tests leave it empty while a case is under way and set "30/11/2026" once it is
 * closed.
 */
using System;

namespace camadaDTO
{
    /// <summary>
    /// Case (Processo table).
    /// </summary>
    public class classeProcessoDTO
    {
        public int CodProcesso { get; set; }
        public string Cliente { get; set; }
        public DateTime DataInicio { get; set; }
        public string Descricao { get; set; }
        public string Acompanhamento { get; set; }
        public decimal Honorario { get; set; }
        public decimal Adiantamento { get; set; }
        public decimal Custas { get; set; }
        public string Pendencia { get; set; }
        public string Status { get; set; }
        public string DataFim { get; set; }
    }
}
