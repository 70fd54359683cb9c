/*
 * Carries one tax deadline: the deadline is a DateTime, and the competence period is text such as
 * "11/2026".
 */
using System;

namespace camadaDTO
{
    /// <summary>
    /// Tax calendar deadline (AgendaTributaria table).
    /// </summary>
    public class classeAgTribDTO
    {
        public int CodAgendaTributaria { get; set; }
        public DateTime PrazoAgendaTributaria { get; set; }
        public string DescricaoAgendaTributaria { get; set; }
        public string CompetenciaAgendaTributaria { get; set; }
    }
}
