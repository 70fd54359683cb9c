/*
 * Runs the client data class and the login, certificate, case and withholding classes against the
 * App.config database. Each test empties its tables first, so Single calls and ordered lists see
 * only its own rows. Tests that need a client create one through the IncluirCliente helper and use
 * the CodCliente it returns. Rows given CodCliente 0 point at no client, and the report checks
 * show that such rows are left out. Values differ per column, so a field written to the wrong
 * column fails the comparison.
 */
using System;
using System.Linq;
using camadaDTO;
using Xunit;

namespace camadaDados.Tests
{
    public class ClienteTests
    {
        /// <summary>
        /// Inserts a client and returns the CodCliente the database gave it. ProcurarCliente
        /// matches part of a name, so the predicate keeps only the exact name; Single throws if two
        /// clients share that name. CodSimples defaults to "1", which RelClienteSimples leaves out
        /// in the report test.
        /// </summary>
        internal static int IncluirCliente(string nome, string status, string codSimples = "1")
        {
            classeClienteDados objClienteDados = new classeClienteDados();
            objClienteDados.IncluirCliente(new classeClienteDTO { NomeCliente = nome, StatusCliente = status, CodSimples = codSimples });
            return objClienteDados.ProcurarCliente(new classeClienteDTO { NomeCliente = nome }).Single(c => c.NomeCliente == nome).CodCliente;
        }

        [Fact]
        public void Clientes_IncluirAlterarCarregarPorStatusEProcurarPorParteDoNome()
        {
            Banco.Limpar("Cliente");
            classeClienteDados objClienteDados = new classeClienteDados();
            // Each of the 17 text fields gets a different value, so the round trip below can tell
            // the columns apart.
            classeClienteDTO objNovo = new classeClienteDTO
            {
                NomeCliente = "Padaria Pao Quente", RuaCliente = "Rua das Flores", NumeroRuaCliente = "120", BairroCliente = "Centro",
                CepCliente = "01001000", CidadeCliente = "Sao Paulo", EstadoCliente = "SP", CnpjCpfCliente = "11444777000161",
                NireCliente = "35200000001", CicadCliente = "123", EnqFederalCliente = "ME", StatusCliente = "Ativo",
                NomeAdmin = "Jose Silva", CpfAdmin = "52998224725", CodSimples = "2", ValCertPj = "10/10/2027", ValCertPf = "11/11/2027"
            };
            Assert.Equal(1, objClienteDados.IncluirCliente(objNovo));
            IncluirCliente("Mercado Bom Preco", "Ativo");

            // "Pao Q" is only part of the name, so the search matches substrings.
            classeClienteDTO objLido = objClienteDados.ProcurarCliente(new classeClienteDTO { NomeCliente = "Pao Q" }).Single();
            Assert.Equal(new object[] { "Padaria Pao Quente", "Rua das Flores", "120", "Centro", "01001000", "Sao Paulo", "SP", "11444777000161", "35200000001", "123", "ME", "Ativo", "Jose Silva", "52998224725", "2", "10/10/2027", "11/11/2027" },
                new object[] { objLido.NomeCliente, objLido.RuaCliente, objLido.NumeroRuaCliente, objLido.BairroCliente, objLido.CepCliente, objLido.CidadeCliente, objLido.EstadoCliente, objLido.CnpjCpfCliente, objLido.NireCliente, objLido.CicadCliente, objLido.EnqFederalCliente, objLido.StatusCliente, objLido.NomeAdmin, objLido.CpfAdmin, objLido.CodSimples, objLido.ValCertPj, objLido.ValCertPf });

            objLido.NomeCliente = "Padaria Pao Quente Ltda";
            objLido.StatusCliente = "Inativo";
            objLido.ValCertPf = "12/12/2028";
            // objLido came from the database and carries its CodCliente. The update returns one
            // affected row and moves the client from Ativo to Inativo.
            Assert.Equal(1, objClienteDados.AlterarCliente(objLido));

            // The status filter now leaves the altered client out of the active list; it comes
            // back alone among the inactive ones.
            Assert.Equal(new[] { "Mercado Bom Preco" }, objClienteDados.CarregarGrid(new classeClienteDTO { StatusCliente = "Ativo" }).Select(c => c.NomeCliente));
            classeClienteDTO objInativo = objClienteDados.CarregarGrid(new classeClienteDTO { StatusCliente = "Inativo" }).Single();
            Assert.Equal("Padaria Pao Quente Ltda", objInativo.NomeCliente);
            // Confirms that a field other than name and status was updated as well.
            Assert.Equal("12/12/2028", objInativo.ValCertPf);
        }

        [Fact]
        public void RelatoriosDeClientes_AtivosInativosESimples()
        {
            Banco.Limpar("Cliente");
            // Inserted out of alphabetical order so that the report order is tested.
            IncluirCliente("Bravo", "Ativo", "1");
            IncluirCliente("Alfa", "Ativo", "2");
            IncluirCliente("Charlie", "Inativo", "3");
            classeClienteDados objClienteDados = new classeClienteDados();

            // Only the active clients, sorted by name, since Alfa was inserted after Bravo.
            Assert.Equal(new[] { "Alfa", "Bravo" }, objClienteDados.RelClienteAtivo(new classeClienteDTO()).Select(c => c.NomeCliente));
            Assert.Equal(new[] { "Charlie" }, objClienteDados.RelClienteInativo(new classeClienteDTO()).Select(c => c.NomeCliente));
            // Bravo is active with code "1" and is left out, so the report keys on CodSimples.
            // Charlie differs from Alfa in both status and code, so this does not show which of
            // the two drops it.
            Assert.Equal(new[] { "Alfa" }, objClienteDados.RelClienteSimples(new classeClienteDTO()).Select(c => c.NomeCliente));
        }

        [Fact]
        public void LoginsEmOrgaos_IncluirAlterarExcluirListarPorClienteERelatorio()
        {
            // LoginSenha is emptied before Cliente, whose codes its rows hold.
            Banco.Limpar("LoginSenha", "Cliente");
            int codCliente = IncluirCliente("Alfa", "Ativo");
            int codOutro = IncluirCliente("Bravo", "Ativo");
            classeLoginSenhaDados objLoginDados = new classeLoginSenhaDados();
            Assert.Equal(1, objLoginDados.IncluirLogSenha(new classeLoginSenhaDTO { CodCliente = codCliente, Orgao = "Receita Federal", Login = "alfa.rf", Senha = "rf123", Obs = "e-CAC" }));
            objLoginDados.IncluirLogSenha(new classeLoginSenhaDTO { CodCliente = codCliente, Orgao = "Prefeitura", Login = "alfa.pm", Senha = "pm123", Obs = "" });
            // Written with the key that App.config sets in ChaveLoginSenha.
            Banco.Executar("INSERT INTO LoginSenha(CodCliente, Orgao, Login, Senha, Obs) VALUES(@Cliente, 'Sefaz', 'bravo.sf', aes_encrypt('sf123', 'chave-login-testes'), '')", ("Cliente", codOutro));
            // This login has CodCliente 0, which matches no client; neither the per-client grid
            // nor the report returns it.
            objLoginDados.IncluirLogSenha(new classeLoginSenhaDTO { CodCliente = 0, Orgao = "Sem cliente", Login = "x", Senha = "x", Obs = "" });

            var lstLogins = objLoginDados.CarregaGrid(new classeLoginSenhaDTO { CodCliente = codCliente });
            // Sorted by Orgao, since Receita Federal was inserted first.
            Assert.Equal(new[] { "Prefeitura", "Receita Federal" }, lstLogins.Select(l => l.Orgao));
            // Index 1 is Receita Federal, and its password comes back as it was given.
            Assert.Equal("rf123", lstLogins[1].Senha);

            classeLoginSenhaDTO objAlterar = lstLogins[1];
            objAlterar.Senha = "nova456";
            Assert.Equal(1, objLoginDados.AlterarLogSenha(objAlterar));
            // Deletes the Prefeitura login by the CodLogin read from the grid.
            Assert.Equal(1, objLoginDados.ExcluirLogSenha(lstLogins[0]));

            classeLoginSenhaDTO objGrid = objLoginDados.CarregaGrid(new classeLoginSenhaDTO { CodCliente = codCliente }).Single();
            // The CodLogin is the same as before the update, the password is new, and Login and
            // Obs are untouched.
            Assert.Equal(new object[] { objAlterar.CodLogin, "alfa.rf", "nova456", "e-CAC" }, new object[] { objGrid.CodLogin, objGrid.Login, objGrid.Senha, objGrid.Obs });

            // An empty filter gives the logins of every client, in client name order.
            var lstRelatorio = objLoginDados.RelCodSenha(new classeLoginSenhaDTO());
            Assert.Equal(new[] { "Alfa", "Bravo" }, lstRelatorio.Select(l => l.NomeCliente));
            // Bravo's password was written by Banco with MySQL's aes_encrypt and the App.config
            // key, yet it reads back as "sf123", so the report decrypts with that key. "nova456"
            // reads back the same way, so AlterarLogSenha stores it encrypted.
            Assert.Equal(new[] { "nova456", "sf123" }, lstRelatorio.Select(l => l.Senha));
        }

        [Fact]
        public void Certidoes_IncluirAlterarExcluirListarPorClienteERelatorioDeAtivos()
        {
            Banco.Limpar("Certidao", "Cliente");
            int codAtivo = IncluirCliente("Alfa", "Ativo");
            int codInativo = IncluirCliente("Bravo", "Inativo");
            // A fixed date. Each certificate below gets its own day offset, so swapped columns
            // fail the check.
            DateTime dia = new DateTime(2027, 3, 15);
            classeCertidaoDados objCertidaoDados = new classeCertidaoDados();
            // The flags alternate true and false, and OutrosObs is the only text field.
            classeCertidaoDTO objNova = new classeCertidaoDTO
            {
                CodCliente = codAtivo, Alvara = dia, AlvaraIndeterminado = true, Vigilancia = dia.AddDays(1), VigilanciaNo = false,
                Bombeiro = dia.AddDays(2), BombeiroNo = true, Outros = dia.AddDays(3), OutrosObs = "Licenca ambiental", OutrosNo = false,
                Federal = dia.AddDays(4), Estadual = dia.AddDays(5), EstadualNo = true, Municipal = dia.AddDays(6), Fgts = dia.AddDays(7)
            };
            Assert.Equal(1, objCertidaoDados.IncluirCertidao(objNova));
            // The inactive client's row leaves every flag false and every date equal.
            objCertidaoDados.IncluirCertidao(new classeCertidaoDTO { CodCliente = codInativo, Alvara = dia, Vigilancia = dia, Bombeiro = dia, Outros = dia, Federal = dia, Estadual = dia, Municipal = dia, Fgts = dia });

            classeCertidaoDTO objLida = objCertidaoDados.CarregarGrid(new classeCertidaoDTO { CodCliente = codAtivo }).Single();
            // Five flags, the text note, then eight dates in offset order 0 to 7.
            Assert.Equal(new object[] { true, false, true, false, true, "Licenca ambiental", dia, dia.AddDays(1), dia.AddDays(2), dia.AddDays(3), dia.AddDays(4), dia.AddDays(5), dia.AddDays(6), dia.AddDays(7) },
                new object[] { objLida.AlvaraIndeterminado, objLida.VigilanciaNo, objLida.BombeiroNo, objLida.OutrosNo, objLida.EstadualNo, objLida.OutrosObs, objLida.Alvara, objLida.Vigilancia, objLida.Bombeiro, objLida.Outros, objLida.Federal, objLida.Estadual, objLida.Municipal, objLida.Fgts });

            objLida.AlvaraIndeterminado = false;
            objLida.Fgts = dia.AddYears(1);
            Assert.Equal(1, objCertidaoDados.AlterarCertidao(objLida));

            // The report with an empty filter returns one row: the inactive client's certificate
            // is left out, and NomeCliente holds the client's name.
            classeCertidaoDTO objRelatorio = objCertidaoDados.CarregarGridRelatorio(new classeCertidaoDTO()).Single();
            Assert.Equal("Alfa", objRelatorio.NomeCliente);
            Assert.Equal(dia.AddYears(1), objRelatorio.Fgts);
            // Re-reads the row to check that the flag went from true to false.
            Assert.False(objCertidaoDados.CarregarGrid(new classeCertidaoDTO { CodCliente = codAtivo }).Single().AlvaraIndeterminado);

            Assert.Equal(1, objCertidaoDados.ExcluirCertidao(objLida));
            Assert.Empty(objCertidaoDados.CarregarGrid(new classeCertidaoDTO { CodCliente = codAtivo }));
        }

        [Fact]
        public void Processos_IncluirAlterarExcluirProcurarECarregarPorStatus()
        {
            Banco.Limpar("Processo");
            classeProcessoDados objProcessoDados = new classeProcessoDados();
            // Amounts with cents, and an empty DataFim while the case is under way.
            Assert.Equal(1, objProcessoDados.IncluirProc(new classeProcessoDTO { Cliente = "Joao Ferreira", DataInicio = new DateTime(2026, 2, 10), Descricao = "Trabalhista", Acompanhamento = "Audiencia marcada", Honorario = 1500.50m, Adiantamento = 500m, Custas = 120.75m, Pendencia = "Documentos", Status = "Andamento", DataFim = "" }));
            objProcessoDados.IncluirProc(new classeProcessoDTO { Cliente = "Ana Ferraz", DataInicio = new DateTime(2025, 1, 5), Descricao = "Civel", Status = "Andamento", DataFim = "" });

            // "Ferreira" is inside "Joao Ferreira" but not "Ana Ferraz", so there is exactly one
            // match.
            classeProcessoDTO objLido = objProcessoDados.ProcurarProc(new classeProcessoDTO { Cliente = "Ferreira" }).Single();
            // The amounts round-trip exactly, 1500.50 included.
            Assert.Equal(new object[] { new DateTime(2026, 2, 10), "Trabalhista", "Audiencia marcada", 1500.50m, 500m, 120.75m, "Documentos" },
                new object[] { objLido.DataInicio, objLido.Descricao, objLido.Acompanhamento, objLido.Honorario, objLido.Adiantamento, objLido.Custas, objLido.Pendencia });

            objLido.Status = "Encerrado";
            objLido.DataFim = "30/11/2026";
            Assert.Equal(1, objProcessoDados.AlterarProc(objLido));

            // With the first case moved to Encerrado, only Ana's case remains under way.
            Assert.Equal(new[] { "Ana Ferraz" }, objProcessoDados.CarregarGridProc(new classeProcessoDTO { Status = "Andamento" }).Select(p => p.Cliente));
            Assert.Equal("30/11/2026", objProcessoDados.CarregarGridProc(new classeProcessoDTO { Status = "Encerrado" }).Single().DataFim);

            Assert.Equal(1, objProcessoDados.ExcluirProc(objLido));
            Assert.Empty(objProcessoDados.ProcurarProc(new classeProcessoDTO { Cliente = "Ferreira" }));
        }

        [Fact]
        public void Retencoes_IncluirAlterarExcluirListarPorClienteERelatorioDoAno()
        {
            Banco.Limpar("Retencao", "Cliente");
            int codCliente = IncluirCliente("Alfa", "Ativo");
            classeRetencaoDados objRetencaoDados = new classeRetencaoDados();
            Assert.Equal(1, objRetencaoDados.IncluirRetencao(new classeRetencaoDTO { CodCliente = codCliente, CnpjCpfPrestador = "11444777000161", NomePrestador = "Limpeza Total", NrNf = "101", Data = new DateTime(2025, 6, 1), NomeImposto = "ISS", ValorBrutoNf = 1000m, ValorRetido = 50m, Obs = "" }));
            // Dated 31 December 2024, one day outside 2025; CnpjCpfPrestador and Obs stay null.
            objRetencaoDados.IncluirRetencao(new classeRetencaoDTO { CodCliente = codCliente, NomePrestador = "Seguranca Forte", NrNf = "7", Data = new DateTime(2024, 12, 31), NomeImposto = "IRRF", ValorBrutoNf = 2000m, ValorRetido = 30m });
            // Dated in 2025 but with CodCliente 0, which matches no client.
            objRetencaoDados.IncluirRetencao(new classeRetencaoDTO { CodCliente = 0, NomePrestador = "Sem cliente", Data = new DateTime(2025, 1, 1) });

            var lstRetencoes = objRetencaoDados.CarregarGrid(new classeRetencaoDTO { CodCliente = codCliente });
            // NF 7, inserted second, comes first. As text "101" sorts before "7", so the grid
            // follows neither insertion order nor NrNf text order; NF 7's earlier date fits date
            // order.
            Assert.Equal(new[] { "7", "101" }, lstRetencoes.Select(r => r.NrNf));

            classeRetencaoDTO objAlterar = lstRetencoes[1];
            objAlterar.ValorRetido = 55.25m;
            // Changes only the withheld amount of NF 101.
            Assert.Equal(1, objRetencaoDados.AlterarRetencao(objAlterar));

            // Only NF 101 is returned. The 2024 row fails the year, and the 2025 row with
            // CodCliente 0 has no client.
            classeRetencaoDTO objRelatorio = objRetencaoDados.RelRetencao(new classeRetencaoDTO { Ano = 2025 }).Single();
            // The report carries the client's name and the updated 55.25.
            Assert.Equal(new object[] { "Alfa", "Limpeza Total", "ISS", 1000m, 55.25m, new DateTime(2025, 6, 1) },
                new object[] { objRelatorio.NomeCliente, objRelatorio.NomePrestador, objRelatorio.NomeImposto, objRelatorio.ValorBrutoNf, objRelatorio.ValorRetido, objRelatorio.Data });

            Assert.Equal(1, objRetencaoDados.ExcluirRetencao(objAlterar));
            Assert.Equal(new[] { "7" }, objRetencaoDados.CarregarGrid(new classeRetencaoDTO { CodCliente = codCliente }).Select(r => r.NrNf));
        }
    }
}
