using System;

namespace camadaDTO
{
    /// <summary>
    /// The logged-in session: the office read by classeEscritorioDados.ValidarEscritorio and the
    /// user authenticated by classeUsuarioDados.AutenticaUsuario.
    /// </summary>
    public static class sessaoSistemaDTO
    {
        public static string NomeEscritorio;
        public static string CnpjEscritorio;
        public static DateTime DataExpiracao;
        public static string StatusEscritorio;
        public static string NomeUsu;
        public static string NivelUsu;
        public static string GrupoUsu;
    }
}
