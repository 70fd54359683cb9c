/*
 * Carries one phone book contact; every field besides the key is text, with the phone split into
 * Ddd, Numero and Celular.
 */
namespace camadaDTO
{
    /// <summary>
    /// Phone book contact (Agenda table).
    /// </summary>
    public class classeAgTelDTO
    {
        public int CodAgenda { get; set; }
        public string Nome { get; set; }
        public string Ddd { get; set; }
        public string Numero { get; set; }
        public string Celular { get; set; }
        public string Email { get; set; }
        public string Contato { get; set; }
        public string Obs { get; set; }
        public string Tipo { get; set; }
    }
}
