/*
 * Carries one client with every field except CodCliente as text. This includes the validity dates
 * ValCertPj and ValCertPf, which round-trip as strings such as "10/10/2027".
 */
namespace camadaDTO
{
    /// <summary>
    /// Client (Cliente table).
    /// </summary>
    public class classeClienteDTO
    {
        public int CodCliente { get; set; }
        public string NomeCliente { get; set; }
        public string CnpjCpfCliente { get; set; }
        public string StatusCliente { get; set; }
        public string RuaCliente { get; set; }
        public string NumeroRuaCliente { get; set; }
        public string BairroCliente { get; set; }
        public string CepCliente { get; set; }
        public string CidadeCliente { get; set; }
        public string EstadoCliente { get; set; }
        public string NireCliente { get; set; }
        public string CicadCliente { get; set; }
        public string EnqFederalCliente { get; set; }
        public string NomeAdmin { get; set; }
        public string CpfAdmin { get; set; }
        /// <summary>
        /// RelClienteSimples keys on this code. In the tests it lists the active client with "2"
        /// and leaves out the active one with "1".
        /// </summary>
        public string CodSimples { get; set; }
        public string ValCertPj { get; set; }
        public string ValCertPf { get; set; }
    }
}
