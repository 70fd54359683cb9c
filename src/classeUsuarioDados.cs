/*
 * Reads and writes the Usuario table in MySQL for login, name search, full listing, update and
 * insert. Each method opens its own connection from the StringConexao setting and runs a
 * parameterized text command. The ChaveUsuario setting is passed as @Chave to aes_encrypt when
 * passwords are compared or stored, and to AES_DECRYPT when the listings return them. Read methods
 * map each reader row to a new classeUsuarioDTO, and write methods return ExecuteNonQuery's row
 * count. A successful login also fills shared static state, codUsuLog and the sessaoSistemaDTO
 * fields, which stays set after the call returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data;
using MySql.Data.MySqlClient;
using camadaDTO;

namespace camadaDados
{
    public class classeUsuarioDados
    {
        /// <summary>
        /// Static, so it is shared by every instance. AutenticaUsuario sets it to the CodUsuario of
        /// the last matching row and leaves it unchanged when a login fails.
        /// </summary>
        public static int codUsuLog;
        /// <summary>
        /// Returns the same DTO it was given, not the one built inside the loop. On a match its
        /// Login and Senha stay as typed; on no match both become null, which is the caller's
        /// failure signal.
        /// </summary>
        public classeUsuarioDTO AutenticaUsuario(classeUsuarioDTO objAutenticarUsuarioDTO)
        {
            using (MySqlConnection conexao = new MySqlConnection())
            {
                //Execução de comando para consultar usuário
                conexao.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;
                MySqlCommand cmdSelect = new MySqlCommand();
                cmdSelect.CommandType = System.Data.CommandType.Text;
                // The typed password is encrypted with the same key and compared to the stored
                // column. This matches only if the row was written by aes_encrypt under the
                // current ChaveUsuario, as IncluirUsuario and AlterarUsuario do. Changing that
                // setting makes every existing password stop matching.
                cmdSelect.CommandText = "SELECT * FROM Usuario WHERE Login=@Login AND Senha=aes_encrypt(@Senha, @Chave) AND Status='Ativo'";
                cmdSelect.Connection = conexao;
                cmdSelect.Parameters.Add("Chave", MySqlDbType.VarChar).Value = camadaDados.Properties.Settings.Default.ChaveUsuario;
                cmdSelect.Parameters.Add("Login", MySqlDbType.VarChar).Value = objAutenticarUsuarioDTO.LoginUsuario;
                cmdSelect.Parameters.Add("Senha", MySqlDbType.VarChar).Value = objAutenticarUsuarioDTO.SenhaUsuario;
                conexao.Open();
                MySqlDataReader myReader = cmdSelect.ExecuteReader();

                // If more than one active row has the same login and password, the loop runs once
                // per row and the last row's values are the ones left in codUsuLog and the session
                // fields.
                if (myReader.HasRows == true)
                {
                    while (myReader.Read())
                    {
                        classeUsuarioDTO objDadosUsuarioDTO = new classeUsuarioDTO();
                        objDadosUsuarioDTO.LoginUsuario = Convert.ToString(myReader["Login"]);
                        objDadosUsuarioDTO.SenhaUsuario = Convert.ToString(myReader["Senha"]);
                        objDadosUsuarioDTO.NomeUsuario = Convert.ToString(myReader["Nome"]);
                        objDadosUsuarioDTO.NivelUsuario = Convert.ToString(myReader["Nivel"]);
                        // The chained assignment stores the same integer in both the local DTO and
                        // the static codUsuLog.
                        codUsuLog = objDadosUsuarioDTO.CodUsuario = Convert.ToInt32(myReader["CodUsuario"]);

                        sessaoSistemaDTO.NomeUsu = Convert.ToString(myReader["Nome"]);
                        sessaoSistemaDTO.NivelUsu = Convert.ToString(myReader["Nivel"]);
                        // The numeric group code is stored as a string, for example 3 becomes "3".
                        sessaoSistemaDTO.GrupoUsu = Convert.ToString(myReader["CodGrupoUsu"]);
                        
                    }
                }
                else
                {
                    objAutenticarUsuarioDTO.LoginUsuario = null;
                    objAutenticarUsuarioDTO.SenhaUsuario = null;
                }

                return objAutenticarUsuarioDTO;

            }
        }
        /// <summary>
        /// Returns users whose Nome contains the given text, sorted by name. The result has no
        /// CodGrupoUsu, because this mapping does not set it.
        /// </summary>
        public IList<classeUsuarioDTO> ProcurarUsuario(classeUsuarioDTO objProcurarUsuarioDTO)
        {
            using (MySqlConnection conexao = new MySqlConnection())
            {
                //Execução de comando para consultar usuário
                conexao.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;
                MySqlCommand cmdSelect = new MySqlCommand();
                cmdSelect.CommandType = System.Data.CommandType.Text;
                // MySQL joins adjacent quoted strings, so '%' @Nome '%' becomes a single pattern:
                // "ana" gives '%ana%', which matches "Mariana". The INNER JOIN leaves out users
                // whose CodGrupoUsu has no GrupoUsuario row. Senha comes back decrypted and cast
                // to CHAR.
                cmdSelect.CommandText = "SELECT Usuario.CodUsuario, Usuario.CodGrupoUsu, Usuario.Nome, Usuario.Login, Usuario.Nivel, Usuario.Status, GrupoUsuario.NomeGrupoUsu, CAST(AES_DECRYPT(Usuario.Senha, @Chave)as CHAR)as Senha FROM Usuario INNER JOIN GrupoUsuario ON Usuario.CodGrupoUsu = GrupoUsuario.CodGrupoUsu WHERE Nome LIKE '%' @Nome '%' order by Nome ASC";
                cmdSelect.Connection = conexao;
                cmdSelect.Parameters.Add("Chave", MySqlDbType.VarChar).Value = camadaDados.Properties.Settings.Default.ChaveUsuario;

                cmdSelect.Parameters.Add("Nome", MySqlDbType.VarChar).Value = objProcurarUsuarioDTO.NomeUsuario;
                MySqlDataReader myReader;
                // The list is created before the query, so a search with no matches returns an
                // empty list, not null.
                IList<classeUsuarioDTO> lstclasseUsuarioDTO = new List<classeUsuarioDTO>();
                conexao.Open();
                
                myReader = cmdSelect.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    while (myReader.Read())
                    {
                        classeUsuarioDTO objCarregaGridDTO = new classeUsuarioDTO();

                        objCarregaGridDTO.CodUsuario = Convert.ToInt32(myReader["CodUsuario"]);
                        objCarregaGridDTO.NomeUsuario = Convert.ToString(myReader["Nome"]);
                        objCarregaGridDTO.LoginUsuario = Convert.ToString(myReader["Login"]);
                        objCarregaGridDTO.NivelUsuario = Convert.ToString(myReader["Nivel"]);
                        objCarregaGridDTO.StatusUsuario = Convert.ToString(myReader["Status"]);
                        objCarregaGridDTO.SenhaUsuario = Convert.ToString(myReader["Senha"]);
                        objCarregaGridDTO.GrupoUsuario = Convert.ToString(myReader["NomeGrupoUsu"]);

                        lstclasseUsuarioDTO.Add(objCarregaGridDTO);
                    }
                }
                return lstclasseUsuarioDTO;

            }
        }
        /// <summary>
        /// Rewrites every column of the row picked by CodUsuario. Senha is encrypted again from the
        /// DTO's plain text, so the DTO must hold the plain password, as the listings return it, or
        /// the stored one is replaced. Returns 0 when no row has that CodUsuario.
        /// </summary>
        public int AlterarUsuario(classeUsuarioDTO objAlterarUsuarioDTO)
        {
            using (MySqlConnection conexao = new MySqlConnection())
            {
                conexao.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;
                MySqlCommand cmdSelect = new MySqlCommand();
                cmdSelect.CommandType = System.Data.CommandType.Text;
                // CodUsuario appears in both SET and WHERE with the same parameter, so the key
                // itself never changes.
                cmdSelect.CommandText = "UPDATE Usuario SET CodUsuario=@CodUsuario, CodGrupoUsu=@CodGrupoUsu, Nome=@Nome, Login=@Login, Senha=aes_encrypt(@Senha, @Chave), Nivel=@Nivel, Status=@Status WHERE CodUsuario=@CodUsuario";
                cmdSelect.Connection = conexao;
                cmdSelect.Parameters.Add("Chave", MySqlDbType.VarChar).Value = camadaDados.Properties.Settings.Default.ChaveUsuario;
                cmdSelect.Parameters.Add("CodUsuario", MySqlDbType.Int32).Value = objAlterarUsuarioDTO.CodUsuario;
                cmdSelect.Parameters.Add("Nome", MySqlDbType.VarChar).Value = objAlterarUsuarioDTO.NomeUsuario;
                cmdSelect.Parameters.Add("Login", MySqlDbType.VarChar).Value = objAlterarUsuarioDTO.LoginUsuario;
                cmdSelect.Parameters.Add("Senha", MySqlDbType.VarChar).Value = objAlterarUsuarioDTO.SenhaUsuario;
                cmdSelect.Parameters.Add("Nivel", MySqlDbType.VarChar).Value = objAlterarUsuarioDTO.NivelUsuario;
                cmdSelect.Parameters.Add("Status", MySqlDbType.VarChar).Value = objAlterarUsuarioDTO.StatusUsuario;
                cmdSelect.Parameters.Add("CodGrupoUsu", MySqlDbType.Int32).Value = objAlterarUsuarioDTO.CodGrupoUsu;
                conexao.Open();

                // Each parameter name is bound exactly once, even though @CodUsuario is used twice
                // in the statement.
                int i = cmdSelect.ExecuteNonQuery();

                return i;


            }
        }
        /// <summary>
        /// Lists all users joined to their group name, ordered by Nome. Unlike ProcurarUsuario it
        /// also fills CodGrupoUsu, so each DTO carries every field that AlterarUsuario binds.
        /// </summary>
        public IList<classeUsuarioDTO> CarregaGrid()
        {
            using (MySqlConnection conexao = new MySqlConnection())
            {
                //Execução de comando para consultar usuário
                conexao.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;
                MySqlCommand cmdSelect = new MySqlCommand();
                cmdSelect.CommandType = System.Data.CommandType.Text;
                cmdSelect.CommandText = "SELECT Usuario.CodUsuario, Usuario.CodGrupoUsu, Usuario.Nome, Usuario.Login, Usuario.Nivel, Usuario.Status, GrupoUsuario.NomeGrupoUsu, CAST(AES_DECRYPT(Usuario.Senha, @Chave)as CHAR)as Senha FROM Usuario INNER JOIN GrupoUsuario ON Usuario.CodGrupoUsu = GrupoUsuario.CodGrupoUsu order by Nome ASC";
                cmdSelect.Connection = conexao;
                cmdSelect.Parameters.Add("Chave", MySqlDbType.VarChar).Value = camadaDados.Properties.Settings.Default.ChaveUsuario;
                MySqlDataReader myReader;
                IList<classeUsuarioDTO> lstclasseUsuarioDTO = new List<classeUsuarioDTO>();
                conexao.Open();

                // Rows come back already sorted by the query's ORDER BY, and they are added to the
                // list in that order.
                myReader = cmdSelect.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    while (myReader.Read())
                    {
                        classeUsuarioDTO objCarregaGridDTO = new classeUsuarioDTO();
                        objCarregaGridDTO.CodUsuario = Convert.ToInt32(myReader["CodUsuario"]);
                        objCarregaGridDTO.CodGrupoUsu = Convert.ToInt32(myReader["CodGrupoUsu"]);
                        objCarregaGridDTO.NomeUsuario = Convert.ToString(myReader["Nome"]);
                        objCarregaGridDTO.LoginUsuario = Convert.ToString(myReader["Login"]);
                        objCarregaGridDTO.NivelUsuario = Convert.ToString(myReader["Nivel"]);
                        objCarregaGridDTO.StatusUsuario = Convert.ToString(myReader["Status"]);
                        objCarregaGridDTO.SenhaUsuario = Convert.ToString(myReader["Senha"]);
                        objCarregaGridDTO.GrupoUsuario = Convert.ToString(myReader["NomeGrupoUsu"]);

                        lstclasseUsuarioDTO.Add(objCarregaGridDTO);
                    }
                }
                return lstclasseUsuarioDTO;

            }
        }
        /// <summary>
        /// Inserts one user and returns the number of rows written, 1 on success. The DTO's
        /// CodUsuario is ignored because the statement supplies the literal 0 for that column.
        /// </summary>
        public int IncluirUsuario(classeUsuarioDTO objIncluirUsuarioDTO)
        {
            using (MySqlConnection conexao = new MySqlConnection())
            {
                conexao.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;
                MySqlCommand cmdSelect = new MySqlCommand();
                cmdSelect.CommandType = System.Data.CommandType.Text;
                // Senha is stored only through aes_encrypt with @Chave, which is the form
                // AutenticaUsuario compares against and the listings decrypt.
                cmdSelect.CommandText = "INSERT INTO Usuario(CodUsuario, CodGrupoUsu, Nome, Login, Senha, Nivel, Status) VALUES(0, @CodGrupoUsu, @Nome, @Login, aes_encrypt(@Senha, @Chave), @Nivel, @Status)";
                cmdSelect.Connection = conexao;
                cmdSelect.Parameters.Add("Chave", MySqlDbType.VarChar).Value = camadaDados.Properties.Settings.Default.ChaveUsuario;

                cmdSelect.Parameters.Add("Nome", MySqlDbType.VarChar).Value = objIncluirUsuarioDTO.NomeUsuario;
                cmdSelect.Parameters.Add("Login", MySqlDbType.VarChar).Value = objIncluirUsuarioDTO.LoginUsuario;
                cmdSelect.Parameters.Add("Senha", MySqlDbType.VarChar).Value = objIncluirUsuarioDTO.SenhaUsuario;
                cmdSelect.Parameters.Add("Nivel", MySqlDbType.VarChar).Value = objIncluirUsuarioDTO.NivelUsuario;
                cmdSelect.Parameters.Add("Status", MySqlDbType.VarChar).Value = objIncluirUsuarioDTO.StatusUsuario;
                cmdSelect.Parameters.Add("CodGrupoUsu", MySqlDbType.Int32).Value = objIncluirUsuarioDTO.CodGrupoUsu;
                conexao.Open();
                // A failed insert surfaces as an exception from ExecuteNonQuery, which propagates
                // to the caller after the using block disposes the connection.
                int i = cmdSelect.ExecuteNonQuery();
               return i;


            }
        }
    }
}
