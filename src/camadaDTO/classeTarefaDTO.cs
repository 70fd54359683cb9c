/*
 * Carries one task between user groups. The asking group and the asked group are given by
 * CodGrupoUsu numbers, and GrupoSolicitado is a string beside them. The request date and deadline
 * are DateTime values, while DataConclusao and BaixaSolicitante are strings.
 */
using System;

namespace camadaDTO
{
    /// <summary>
    /// Task asked by one user group of another (Tarefa table).
    /// </summary>
    public class classeTarefaDTO
    {
        public int CodTarefa { get; set; }
        public DateTime DataSolicitacao { get; set; }
        public string NomeSolicitante { get; set; }
        public int CodGrupoUsuSolicitante { get; set; }
        public int CodGrupoUsuSolicitado { get; set; }
        public string GrupoSolicitado { get; set; }
        public string Tarefa { get; set; }
        public DateTime Prazo { get; set; }
        public string StatusSolicitado { get; set; }
        public string DataConclusao { get; set; }
        public string BaixaSolicitante { get; set; }
    }
}
