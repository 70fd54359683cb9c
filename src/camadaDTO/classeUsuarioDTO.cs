/*
 * Carries one user. CodGrupoUsu has the same name and type as the key of classeGrupoUsuarioDTO,
 * and the level, status and group fields are text.
 */
namespace camadaDTO
{
    /// <summary>
    /// User (Usuario table).
    /// </summary>
    public class classeUsuarioDTO
    {
        public int CodUsuario { get; set; }
        public int CodGrupoUsu { get; set; }
        public string NomeUsuario { get; set; }
        public string LoginUsuario { get; set; }
        public string SenhaUsuario { get; set; }
        public string NivelUsuario { get; set; }
        public string StatusUsuario { get; set; }
        public string GrupoUsuario { get; set; }
    }
}
