/*
 * Carries one client's certificate dates, one DateTime per certificate, with bool flags beside
 * some of them. classeCertidaoDados stores and reads back each flag and date on its own.
 */
using System;

namespace camadaDTO
{
    /// <summary>
    /// A client's certificate expiry dates (Certidao table).
    /// </summary>
    public class classeCertidaoDTO
    {
        public int CodCertidao { get; set; }
        public int CodCliente { get; set; }
        /// <summary>
        /// The tests never set this. CarregarGridRelatorio fills it with the client's name.
        /// </summary>
        public string NomeCliente { get; set; }
        public DateTime Alvara { get; set; }
        public bool AlvaraIndeterminado { get; set; }
        public DateTime Vigilancia { get; set; }
        public bool VigilanciaNo { get; set; }
        public DateTime Bombeiro { get; set; }
        public bool BombeiroNo { get; set; }
        public DateTime Outros { get; set; }
        public string OutrosObs { get; set; }
        public bool OutrosNo { get; set; }
        public DateTime Federal { get; set; }
        public DateTime Estadual { get; set; }
        public bool EstadualNo { get; set; }
        public DateTime Municipal { get; set; }
        public DateTime Fgts { get; set; }
    }
}
