/*
 * Integration tests drive the user, group and office data classes against a live database,
 * reseeding through Banco before each test. Results are read from returned DTOs and from the
 * static sessaoSistemaDTO and classeUsuarioDados.codUsuLog. Those statics are shared across tests
 * and test classes, so the session assertions depend on the call just made having written them.
 * IncluirGrupo is shared with TarefaTests to create groups and learn their generated codes.
 */
using System;
using System.Linq;
using camadaDTO;
using Xunit;

namespace camadaDados.Tests
{
    public class EscritorioUsuarioTests
    {
        /// <summary>
        /// Adds a group, then finds its generated code by listing groups with the same status and
        /// picking the one with this name. Single throws if no group or two groups of that name
        /// share that status, so each test resets GrupoUsuario first.
        /// </summary>
        internal static int IncluirGrupo(string nome, string status)
        {
            classeGrupoUsuarioDados objGrupoDados = new classeGrupoUsuarioDados();
            objGrupoDados.IncluirGrupoUsu(new classeGrupoUsuarioDTO { GrupoUsu = nome, StatusGrupoUsu = status });
            return objGrupoDados.CarregarDados(new classeGrupoUsuarioDTO { StatusGrupoUsu = status }).Single(g => g.GrupoUsu == nome).CodGrupoUsu;
        }

        /// <summary>
        /// Every user made here gets level "Administrador", which
        /// AutenticaUsuario_PreencheASessaoECodUsuLog asserts later.
        /// </summary>
        static void IncluirUsuario(int codGrupo, string nome, string login, string senha, string status)
        {
            new classeUsuarioDados().IncluirUsuario(new classeUsuarioDTO { CodGrupoUsu = codGrupo, NomeUsuario = nome, LoginUsuario = login, SenhaUsuario = senha, NivelUsuario = "Administrador", StatusUsuario = status });
        }

        [Fact]
        public void ValidarEscritorio_PreencheASessaoComOEscritorioCadastrado()
        {
            Banco.Limpar("Escritorio");
            Banco.Executar("INSERT INTO Escritorio(Nome, Cnpj_Cpf, DataExpiracao, Status) VALUES(@Nome, @Cnpj, @Data, @Status)",
                ("Nome", "Escritorio Modelo"), ("Cnpj", "11222333000181"), ("Data", new DateTime(2020, 5, 31)), ("Status", "Ativo"));

            // The return value is ignored; the office fields are checked in the static session
            // instead.
            new classeEscritorioDados().ValidarEscritorio(new classeEscritorioDTO());

            Assert.Equal("Escritorio Modelo", sessaoSistemaDTO.NomeEscritorio);
            Assert.Equal("11222333000181", sessaoSistemaDTO.CnpjEscritorio);
            Assert.Equal(new DateTime(2020, 5, 31), sessaoSistemaDTO.DataExpiracao);
            Assert.Equal("Ativo", sessaoSistemaDTO.StatusEscritorio);
        }

        [Fact]
        public void ValidarEscritorio_TabelaVaziaDevolveNomeECnpjNulos()
        {
            Banco.Limpar("Escritorio");

            // The input DTO is given "x" and "y" so the nulls prove the result does not echo the
            // input when no office row exists.
            classeEscritorioDTO objRetorno = new classeEscritorioDados().ValidarEscritorio(new classeEscritorioDTO { NomeEscritorio = "x", CnpjEscritorio = "y" });

            Assert.Null(objRetorno.NomeEscritorio);
            Assert.Null(objRetorno.CnpjEscritorio);
        }

        [Fact]
        public void AutenticaUsuario_PreencheASessaoECodUsuLog()
        {
            Banco.Limpar("Usuario", "GrupoUsuario");
            int codGrupo = IncluirGrupo("Fiscal", "Ativo");
            IncluirUsuario(codGrupo, "Maria Souza", "maria", "s3nha", "Ativo");
            // Single works only because the tables were reset and just one user was added.
            int codUsuario = new classeUsuarioDados().CarregaGrid().Single().CodUsuario;

            classeUsuarioDTO objRetorno = new classeUsuarioDados().AutenticaUsuario(new classeUsuarioDTO { LoginUsuario = "maria", SenhaUsuario = "s3nha" });

            Assert.Equal("maria", objRetorno.LoginUsuario);
            Assert.Equal(codUsuario, classeUsuarioDados.codUsuLog);
            Assert.Equal("Maria Souza", sessaoSistemaDTO.NomeUsu);
            Assert.Equal("Administrador", sessaoSistemaDTO.NivelUsu);
            // The session keeps the group's code as a string, not its name.
            Assert.Equal(codGrupo.ToString(), sessaoSistemaDTO.GrupoUsu);

            // A password written with the key that App.config sets in ChaveUsuario logs in.
            Banco.Executar("INSERT INTO Usuario(CodGrupoUsu, Nome, Login, Senha, Nivel, Status) VALUES(@Grupo, 'Rui Matos', 'rui', aes_encrypt('r1', 'chave-usuario-testes'), 'Usuario', 'Ativo')", ("Grupo", codGrupo));
            Assert.Equal("rui", new classeUsuarioDados().AutenticaUsuario(new classeUsuarioDTO { LoginUsuario = "rui", SenhaUsuario = "r1" }).LoginUsuario);
        }

        [Fact]
        public void AutenticaUsuario_RecusaSenhaErradaEUsuarioInativo()
        {
            Banco.Limpar("Usuario", "GrupoUsuario");
            int codGrupo = IncluirGrupo("Fiscal", "Ativo");
            IncluirUsuario(codGrupo, "Ana Lima", "ana", "certa", "Ativo");
            IncluirUsuario(codGrupo, "Beto Dias", "beto", "certa", "Inativo");
            classeUsuarioDados objUsuarioDados = new classeUsuarioDados();

            // A wrong password and an "Inativo" user both come back as a DTO with a null login
            // rather than as null or an exception.
            Assert.Null(objUsuarioDados.AutenticaUsuario(new classeUsuarioDTO { LoginUsuario = "ana", SenhaUsuario = "errada" }).LoginUsuario);
            Assert.Null(objUsuarioDados.AutenticaUsuario(new classeUsuarioDTO { LoginUsuario = "beto", SenhaUsuario = "certa" }).LoginUsuario);
        }

        [Fact]
        public void Usuarios_IncluirAlterarListarEProcurar()
        {
            Banco.Limpar("Usuario", "GrupoUsuario");
            int codFiscal = IncluirGrupo("Fiscal", "Ativo");
            int codPessoal = IncluirGrupo("Pessoal", "Ativo");
            IncluirUsuario(codFiscal, "Carlos Pereira", "carlos", "antiga", "Ativo");
            IncluirUsuario(codFiscal, "Ana Lima", "ana", "outra", "Ativo");
            classeUsuarioDados objUsuarioDados = new classeUsuarioDados();
            classeUsuarioDTO objCarlos = objUsuarioDados.CarregaGrid().Single(u => u.LoginUsuario == "carlos");

            // The 1 expected is for the single row this change touches; group, password, level and
            // status all change at once.
            Assert.Equal(1, objUsuarioDados.AlterarUsuario(new classeUsuarioDTO { CodUsuario = objCarlos.CodUsuario, CodGrupoUsu = codPessoal, NomeUsuario = "Carlos P. Silva", LoginUsuario = "carlos", SenhaUsuario = "nova", NivelUsuario = "Usuario", StatusUsuario = "Inativo" }));

            // Both users are listed though Carlos is now "Inativo", and the expected order is
            // alphabetical by name.
            Assert.Equal(new[] { "Ana Lima", "Carlos P. Silva" }, objUsuarioDados.CarregaGrid().Select(u => u.NomeUsuario));
            // "P. Sil" sits in the middle of "Carlos P. Silva", so the search matches a fragment
            // anywhere in the name.
            classeUsuarioDTO objAchado = objUsuarioDados.ProcurarUsuario(new classeUsuarioDTO { NomeUsuario = "P. Sil" }).Single();
            Assert.Equal(objCarlos.CodUsuario, objAchado.CodUsuario);
            // The password is read back as the plain text that was stored.
            Assert.Equal("nova", objAchado.SenhaUsuario);
            // GrupoUsuario holds the group's name, here after the change from Fiscal to Pessoal.
            Assert.Equal("Pessoal", objAchado.GrupoUsuario);
            Assert.Equal("Usuario", objAchado.NivelUsuario);
            Assert.Equal("Inativo", objAchado.StatusUsuario);
        }

        [Fact]
        public void GruposUsuario_IncluirAlterarECarregarPorStatus()
        {
            Banco.Limpar("GrupoUsuario");
            classeGrupoUsuarioDados objGrupoDados = new classeGrupoUsuarioDados();
            int codContabil = IncluirGrupo("Contabil", "Ativo");
            IncluirGrupo("Fiscal", "Ativo");
            IncluirGrupo("Antigo", "Inativo");

            Assert.Equal(1, objGrupoDados.AlterarGrupoUsu(new classeGrupoUsuarioDTO { CodGrupoUsu = codContabil, GrupoUsu = "Contabilidade", StatusGrupoUsu = "Inativo" }));

            // Renaming and setting Contabil to "Inativo" moves it out of the active list, leaving
            // only Fiscal.
            Assert.Equal(new[] { "Fiscal" }, objGrupoDados.CarregarDados(new classeGrupoUsuarioDTO { StatusGrupoUsu = "Ativo" }).Select(g => g.GrupoUsu));
            // The inactive list is expected in name order: "Antigo" before "Contabilidade".
            Assert.Equal(new[] { "Antigo", "Contabilidade" }, objGrupoDados.CarregarDados(new classeGrupoUsuarioDTO { StatusGrupoUsu = "Inativo" }).Select(g => g.GrupoUsu));
        }
    }
}
