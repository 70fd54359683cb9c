/*
 * Carries one withheld tax, tied to a client by CodCliente. NomeCliente holds the client name that
 * the year report returns.
 */
using System;

namespace camadaDTO
{
    /// <summary>
    /// Tax withheld on a supplier's invoice (Retencao table).
    /// </summary>
    public class classeRetencaoDTO
    {
        public int CodRetencao { get; set; }
        public int CodCliente { get; set; }
        public string CnpjCpfPrestador { get; set; }
        public string NomePrestador { get; set; }
        public string NrNf { get; set; }
        public DateTime Data { get; set; }
        public string NomeImposto { get; set; }
        public decimal ValorBrutoNf { get; set; }
        public decimal ValorRetido { get; set; }
        public string Obs { get; set; }
        public string NomeCliente { get; set; }
        /// <summary>
        /// RelRetencao reads this as the year to report. With 2025 it returns a June 2025 row and
        /// skips one dated 31 December 2024.
        /// </summary>
        public int Ano { get; set; }
    }
}
