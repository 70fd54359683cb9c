namespace camadaDTO
{
    /// <summary>
    /// A client's login at a public body (LoginSenha table).
    /// </summary>
    public class classeLoginSenhaDTO
    {
        public int CodLogin { get; set; }
        public int CodCliente { get; set; }
        public string Orgao { get; set; }
        public string Login { get; set; }
        public string Senha { get; set; }
        public string Obs { get; set; }
        public string NomeCliente { get; set; }
    }
}
