/*
 * Writes and lists rows of the GrupoUsuario table, each holding a group name and a status text.
 * Each method opens its own connection from the StringConexao setting, runs one parameterized
 * statement and closes the connection before returning, so calls share no state. Insert and update
 * return the affected row count, and the read returns a list of classeGrupoUsuarioDTO filtered by
 * status.
 */
using camadaDTO;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;

namespace camadaDados
{
    public class classeGrupoUsuarioDados
    {
        //Inclui o grupo na tabela GrupoUsuario de acordo com as informações passadas nos campos Grupo/Usuário e Status
        public int IncluirGrupoUsu(classeGrupoUsuarioDTO objIncluirGrupoUsuDTO)
        {
            using (MySqlConnection objConexaoBD = new MySqlConnection())
            {
                objConexaoBD.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;
                MySqlCommand objSqlCommand = new MySqlCommand();
                objSqlCommand.CommandType = System.Data.CommandType.Text;
                // The literal 0 for CodGrupoUsu lets MySQL pick the next code when that column is
                // AUTO_INCREMENT under the default SQL mode; the DTO's own code is ignored.
                objSqlCommand.CommandText = "INSERT INTO GrupoUsuario(CodGrupoUsu, NomeGrupoUsu, StatusGrupoUsu) VALUES(0, @NomeGrupoUsu, @StatusGrupoUsu)";
                objSqlCommand.Connection = objConexaoBD;

                objSqlCommand.Parameters.Add("NomeGrupoUsu", MySqlDbType.VarChar).Value = objIncluirGrupoUsuDTO.GrupoUsu;
                objSqlCommand.Parameters.Add("StatusGrupoUsu", MySqlDbType.VarChar).Value = objIncluirGrupoUsuDTO.StatusGrupoUsu;

                objConexaoBD.Open();
                int IncluirGrupo = objSqlCommand.ExecuteNonQuery();

                return IncluirGrupo;
            }
        }
        //Carrega o grupo/usuário escolhido na tela e atualiza os campos Grupo/Usuário e Status conforme alterações feitas
        public int AlterarGrupoUsu(classeGrupoUsuarioDTO objAlterarGrupoUsuDTO)
        {
            using (MySqlConnection objConexaoBD = new MySqlConnection())
            {
                objConexaoBD.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;
                MySqlCommand objSqlCommand = new MySqlCommand();
                objSqlCommand.CommandType = System.Data.CommandType.Text;
                // The key is matched and written back with the same value, so only NomeGrupoUsu
                // and StatusGrupoUsu actually change. The DTO must carry the existing CodGrupoUsu,
                // and a code with no row gives a count of 0.
                objSqlCommand.CommandText = "UPDATE GrupoUsuario SET CodGrupoUsu=@CodGrupoUsu, NomeGrupoUsu=@NomeGrupoUsu, StatusGrupoUsu=@StatusGrupoUsu WHERE CodGrupoUsu=@CodGrupoUsu";
                objSqlCommand.Connection = objConexaoBD;
                objSqlCommand.Parameters.Add("CodGrupoUsu", MySqlDbType.Int32).Value = objAlterarGrupoUsuDTO.CodGrupoUsu;
                objSqlCommand.Parameters.Add("NomeGrupoUsu", MySqlDbType.VarChar).Value = objAlterarGrupoUsuDTO.GrupoUsu;
                objSqlCommand.Parameters.Add("StatusGrupousu", MySqlDbType.VarChar).Value = objAlterarGrupoUsuDTO.StatusGrupoUsu;

                objConexaoBD.Open();
                int AlterarGrupo = objSqlCommand.ExecuteNonQuery();

                return AlterarGrupo;
            }
        }
        //Carrega os grupos cadastrados na tabela GrupoUsuario de acordo com o campo StatusGrupoUsu, por ordem do campo NomeGrupoUsu
        public IList<classeGrupoUsuarioDTO> CarregarDados(classeGrupoUsuarioDTO objGrupoUsu)
        {
            using (MySqlConnection objConexaoBD = new MySqlConnection())
            {
                objConexaoBD.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;
                MySqlCommand objSqlCommand = new MySqlCommand();
                objSqlCommand.CommandType = System.Data.CommandType.Text;
                // Status is matched as exact text, so callers must pass the same value the rows
                // were saved with. Only groups with that status come back, sorted A to Z by name.
                objSqlCommand.CommandText = "SELECT CodGrupoUsu, NomeGrupoUsu, StatusGrupoUsu FROM GrupoUsuario WHERE StatusGrupoUsu=@StatusGrupoUsu order by NomeGrupoUsu ASC";
                objSqlCommand.Connection = objConexaoBD;
                objSqlCommand.Parameters.Add("StatusGrupoUsu", MySqlDbType.VarChar).Value = objGrupoUsu.StatusGrupoUsu;
                MySqlDataReader objSqlDataReader;

                IList<classeGrupoUsuarioDTO> ListaGrupoUsu = new List<classeGrupoUsuarioDTO>();

                objConexaoBD.Open();
                objSqlDataReader = objSqlCommand.ExecuteReader();
                // When nothing matches, the caller gets an empty list rather than null.
                if (objSqlDataReader.HasRows == true)
                {
                    while (objSqlDataReader.Read())
                    {
                        classeGrupoUsuarioDTO objGrupoUsuDTo = new classeGrupoUsuarioDTO();
                        // A NULL CodGrupoUsu makes Convert.ToInt32 throw, while a NULL name or
                        // status becomes an empty string through Convert.ToString.
                        objGrupoUsuDTo.CodGrupoUsu = Convert.ToInt32(objSqlDataReader["CodGrupoUsu"]);
                        objGrupoUsuDTo.GrupoUsu = Convert.ToString(objSqlDataReader["NomeGrupoUsu"]);
                        objGrupoUsuDTo.StatusGrupoUsu = Convert.ToString(objSqlDataReader["StatusGrupoUsu"]);
                        ListaGrupoUsu.Add(objGrupoUsuDTo);
                    }
                }

                return ListaGrupoUsu;
            }
        }
    }
}
