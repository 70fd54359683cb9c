namespace camadaDTO
{
    /// <summary>
    /// The office's own record (Escritorio table).
    /// </summary>
    public class classeEscritorioDTO
    {
        public string NomeEscritorio { get; set; }
        public string CnpjEscritorio { get; set; }
    }
}
