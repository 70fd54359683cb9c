/*
 * Carries one birthday; the month of Nasc decides whether the row is in
 * classeAniverDados.CarregarGridMes.
 */
using System;

namespace camadaDTO
{
    /// <summary>
    /// Birthday (Aniversario table).
    /// </summary>
    public class classeAniverDTO
    {
        public int CodAniver { get; set; }
        public string Nome { get; set; }
        public DateTime Nasc { get; set; }
        public string Obs { get; set; }
    }
}
