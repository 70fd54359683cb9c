/*
 * Follows one task from request to deletion between two groups, switching
 * sessaoSistemaDTO.GrupoUsu to act as each side. CarregarGrid shows tasks requested by the
 * session's group, and CarregarGridaRealizar shows tasks addressed to it. The steps depend on each
 * other and must run in this order.
 */
using System;
using System.Linq;
using camadaDTO;
using Xunit;

namespace camadaDados.Tests
{
    public class TarefaTests
    {
        [Fact]
        public void Tarefas_PedidasPeloGrupoDaSessaoEAoGrupoDaSessao()
        {
            Banco.Limpar("Tarefa", "GrupoUsuario");
            int codFiscal = EscritorioUsuarioTests.IncluirGrupo("Fiscal", "Ativo");
            int codPessoal = EscritorioUsuarioTests.IncluirGrupo("Departamento Pessoal", "Ativo");
            classeTarefaDados objTarefaDados = new classeTarefaDados();
            // IncluirTarefa takes the requester's name and group from these session values, since
            // the DTO sets neither.
            sessaoSistemaDTO.NomeUsu = "Maria Souza";
            sessaoSistemaDTO.GrupoUsu = codFiscal.ToString();
            Assert.Equal(1, objTarefaDados.IncluirTarefa(new classeTarefaDTO { CodGrupoUsuSolicitado = codPessoal, Tarefa = "Calcular ferias", Prazo = DateTime.Today.AddDays(10), StatusSolicitado = "Pendente", DataConclusao = "", BaixaSolicitante = "Nao" }));

            classeTarefaDTO objPedida = objTarefaDados.CarregarGrid().Single();
            // The request date is expected to be today, filled in by the insert rather than given
            // in the DTO.
            Assert.Equal(new object[] { "Maria Souza", DateTime.Today, codFiscal, codPessoal, "Departamento Pessoal", "Calcular ferias", DateTime.Today.AddDays(10) },
                new object[] { objPedida.NomeSolicitante, objPedida.DataSolicitacao, objPedida.CodGrupoUsuSolicitante, objPedida.CodGrupoUsuSolicitado, objPedida.GrupoSolicitado, objPedida.Tarefa, objPedida.Prazo });
            Assert.Empty(objTarefaDados.CarregarGridaRealizar());
            // "Pessoal" is only part of "Departamento Pessoal", so the search matches group-name
            // fragments.
            Assert.Equal(objPedida.CodTarefa, objTarefaDados.ProcurarTarefa(new classeTarefaDTO { GrupoSolicitado = "Pessoal" }).Single().CodTarefa);

            // Now acting as the group that must carry out the task.
            sessaoSistemaDTO.GrupoUsu = codPessoal.ToString();
            Assert.Empty(objTarefaDados.CarregarGrid());
            classeTarefaDTO objARealizar = objTarefaDados.CarregarGridaRealizar().Single();
            objARealizar.StatusSolicitado = "Concluida";
            objARealizar.DataConclusao = "12/12/2026";
            // Concluding keeps the task in the to-do grid until the requester confirms it.
            Assert.Equal(1, objTarefaDados.AlterarTarefa(objARealizar));
            Assert.Equal("Concluida", objTarefaDados.CarregarGridaRealizar().Single().StatusSolicitado);

            // Setting BaixaSolicitante to "Sim" removes the task from both grids, checked below
            // for each group.
            objARealizar.BaixaSolicitante = "Sim";
            objTarefaDados.AlterarTarefa(objARealizar);
            Assert.Empty(objTarefaDados.CarregarGridaRealizar());
            sessaoSistemaDTO.GrupoUsu = codFiscal.ToString();
            Assert.Empty(objTarefaDados.CarregarGrid());

            // The task still exists after leaving both grids; deleting it empties the search as
            // well.
            Assert.Equal(1, objTarefaDados.ExcluirTarefa(objARealizar));
            Assert.Empty(objTarefaDados.ProcurarTarefa(new classeTarefaDTO { GrupoSolicitado = "Pessoal" }));
        }
    }
}
