namespace camadaDTO
{
    /// <summary>
    /// User group (GrupoUsuario table).
    /// </summary>
    public class classeGrupoUsuarioDTO
    {
        public int CodGrupoUsu { get; set; }
        public string GrupoUsu { get; set; }
        public string StatusGrupoUsu { get; set; }
    }
}
