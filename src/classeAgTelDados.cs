/*
 * Reads and writes rows of the Agenda table in MySQL, copying each row to or from a
 * classeAgTelDTO. Every method opens its own connection from the StringConexao setting inside a
 * using block, runs one parameterized statement, and disposes the connection on return. Calls
 * therefore share no state and need no particular order. The insert, update and delete methods
 * return the affected-row count from ExecuteNonQuery. The two read methods return a list of filled
 * DTOs, which is empty rather than null when nothing matches.
 */
using camadaDTO;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;

namespace camadaDados
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of independent calls.
    /// </summary>
    public class classeAgTelDados
    {
        /// <summary>
        /// Inserts one contact. The key column always receives the literal 0 from the SQL text, so
        /// the DTO's CodAgenda is not read here, while the other eight columns come from the DTO.
        /// Returns 1 for a successful single-row insert; a failure surfaces as an exception from
        /// Open or ExecuteNonQuery, not as 0.
        /// </summary>
        public int IncluirAgTel(classeAgTelDTO objIncAgTelDTO)
        {
            using (MySqlConnection cSql = new MySqlConnection())
            {
                cSql.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                MySqlCommand sqlComm = new MySqlCommand();
                sqlComm.CommandType = System.Data.CommandType.Text;
                sqlComm.CommandText = "INSERT INTO Agenda(CodAgenda, Nome, Ddd, Numero, Celular, Email, Contato, Obs, Tipo) " +
                                      "VALUES(0, @Nome, @Ddd, @Numero, @Celular, @Email, @Contato, @Obs, @Tipo)";

                sqlComm.Connection = cSql;
                // Parameters are added by name without the @ prefix and the connector matches them
                // to the @ placeholders in the SQL text, so the order of these Add calls does not
                // matter.
                sqlComm.Parameters.Add("Nome", MySqlDbType.VarChar).Value = objIncAgTelDTO.Nome;
                sqlComm.Parameters.Add("Ddd", MySqlDbType.VarChar).Value = objIncAgTelDTO.Ddd;
                sqlComm.Parameters.Add("Numero", MySqlDbType.VarChar).Value = objIncAgTelDTO.Numero;
                sqlComm.Parameters.Add("Celular", MySqlDbType.VarChar).Value = objIncAgTelDTO.Celular;
                sqlComm.Parameters.Add("Email", MySqlDbType.VarChar).Value = objIncAgTelDTO.Email;
                sqlComm.Parameters.Add("Contato", MySqlDbType.VarChar).Value = objIncAgTelDTO.Contato;
                sqlComm.Parameters.Add("Obs", MySqlDbType.VarChar).Value = objIncAgTelDTO.Obs;
                sqlComm.Parameters.Add("Tipo", MySqlDbType.VarChar).Value = objIncAgTelDTO.Tipo;

                // The connection opens only after the command is fully built, and leaving the
                // using block closes it even when ExecuteNonQuery throws.
                cSql.Open();
                int resultado = sqlComm.ExecuteNonQuery();
                return resultado;
            }
        }

        public int AlterarAgTel(classeAgTelDTO objAltAgTelDTO)
        {
            using (MySqlConnection cSql = new MySqlConnection())
            {
                cSql.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                MySqlCommand sqlComm = new MySqlCommand();
                sqlComm.CommandType = System.Data.CommandType.Text;
                sqlComm.CommandText = "UPDATE Agenda SET CodAgenda=@CodAgenda, Nome=@Nome, Ddd=@Ddd, Numero=@Numero, Celular=@Celular, Email=@Email, Contato=@Contato, Obs=@Obs, Tipo=@Tipo WHERE CodAgenda=@CodAgenda";

                sqlComm.Connection = cSql;
                sqlComm.Parameters.Add("CodAgenda", MySqlDbType.Int32).Value = objAltAgTelDTO.CodAgenda;
                sqlComm.Parameters.Add("Nome", MySqlDbType.VarChar).Value = objAltAgTelDTO.Nome;
                sqlComm.Parameters.Add("Ddd", MySqlDbType.VarChar).Value = objAltAgTelDTO.Ddd;
                sqlComm.Parameters.Add("Numero", MySqlDbType.VarChar).Value = objAltAgTelDTO.Numero;
                sqlComm.Parameters.Add("Celular", MySqlDbType.VarChar).Value = objAltAgTelDTO.Celular;
                sqlComm.Parameters.Add("Email", MySqlDbType.VarChar).Value = objAltAgTelDTO.Email;
                sqlComm.Parameters.Add("Contato", MySqlDbType.VarChar).Value = objAltAgTelDTO.Contato;
                sqlComm.Parameters.Add("Obs", MySqlDbType.VarChar).Value = objAltAgTelDTO.Obs;
                sqlComm.Parameters.Add("Tipo", MySqlDbType.VarChar).Value = objAltAgTelDTO.Tipo;

                cSql.Open();
                int resultado = sqlComm.ExecuteNonQuery();
                return resultado;
            }
        }

        /// <summary>
        /// Deletes by key alone; only CodAgenda is read from the DTO. Returns the number of rows
        /// removed, 0 when no row had that key, with no exception in that case.
        /// </summary>
        public int ExcluirAgTel(classeAgTelDTO objExcluirAgTelDTO)
        {
            using (MySqlConnection cSql = new MySqlConnection())
            {
                cSql.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                MySqlCommand sqlComm = new MySqlCommand();
                sqlComm.CommandType = System.Data.CommandType.Text;
                sqlComm.CommandText = "DELETE FROM Agenda WHERE CodAgenda=@CodAgenda";

                sqlComm.Connection = cSql;
                sqlComm.Parameters.Add("CodAgenda", MySqlDbType.Int32).Value = objExcluirAgTelDTO.CodAgenda;

                cSql.Open();
                int resultado = sqlComm.ExecuteNonQuery();
                return resultado;
            }
        }


        /// <summary>
        /// Returns the contacts whose Nome contains the DTO's Nome anywhere, sorted by Nome; no
        /// other DTO field is read.
        /// </summary>
        public IList<classeAgTelDTO> ProcurarAgTel(classeAgTelDTO objAgTelDTO)
        {
            using (MySqlConnection cSql = new MySqlConnection())
            {
                // string de conexão
                cSql.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                // comando sql
                MySqlCommand sqlComm = new MySqlCommand();
                sqlComm.CommandType = System.Data.CommandType.Text;
                // The '%' literals sit beside the placeholder with no operator: the connector
                // substitutes @Nome as a quoted string literal and MySQL joins adjacent string
                // literals, so a search for "ar" becomes '%ar%' and matches both "Maria" and
                // "Carlos". An empty Nome gives '%%', which matches every row whose Nome is not
                // NULL.
                sqlComm.CommandText = "SELECT * FROM Agenda WHERE Nome LIKE '%' @Nome '%' order by Nome ASC";

                // conecta o MySql no comando
                sqlComm.Connection = cSql;
                sqlComm.Parameters.Add("Nome", MySqlDbType.VarChar).Value = objAgTelDTO.Nome;

                MySqlDataReader sqlReader;

                // elemento vazia
                IList<classeAgTelDTO> lstAgTel = new List<classeAgTelDTO>();

                // abre conexão
                cSql.Open();
                sqlReader = sqlComm.ExecuteReader();
                // When nothing matches, HasRows is false and the empty list created above is
                // returned unchanged.
                if (sqlReader.HasRows) // existem dados
                {
                    while (sqlReader.Read())
                    {
                        // instanciar classe para guardar dado
                        classeAgTelDTO objAgTelDTORetorno = new classeAgTelDTO();

                        // Convert.ToInt32 throws if the key is NULL, while each Convert.ToString
                        // below turns a NULL column into an empty string, so the DTO's text fields
                        // are never null.
                        objAgTelDTORetorno.CodAgenda = Convert.ToInt32(sqlReader["CodAgenda"]);
                        objAgTelDTORetorno.Nome = Convert.ToString(sqlReader["Nome"]);
                        objAgTelDTORetorno.Ddd = Convert.ToString(sqlReader["Ddd"]);
                        objAgTelDTORetorno.Numero = Convert.ToString(sqlReader["Numero"]);
                        objAgTelDTORetorno.Celular = Convert.ToString(sqlReader["Celular"]);
                        objAgTelDTORetorno.Email = Convert.ToString(sqlReader["Email"]);
                        objAgTelDTORetorno.Contato = Convert.ToString(sqlReader["Contato"]);
                        objAgTelDTORetorno.Obs = Convert.ToString(sqlReader["Obs"]);
                        objAgTelDTORetorno.Tipo = Convert.ToString(sqlReader["Tipo"]);

                        // amazena o objeto preenchido em lista
                        lstAgTel.Add(objAgTelDTORetorno);
                    }
                }
                // retorna dados
                return lstAgTel;
            }
        }

        /// <summary>
        /// Uses the same row mapping as ProcurarAgTel without a WHERE clause: every Agenda row,
        /// sorted by Nome.
        /// </summary>
        public IList<classeAgTelDTO> CarregarGrid()
        {
            using (MySqlConnection cSql = new MySqlConnection())
            {
                // string de conexão
                cSql.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                // comando sql
                MySqlCommand sqlComm = new MySqlCommand();
                sqlComm.CommandType = System.Data.CommandType.Text;
                sqlComm.CommandText = "SELECT * FROM Agenda order by Nome ASC";

                // conecta o MySql no comando
                sqlComm.Connection = cSql;

                MySqlDataReader sqlReader;

                // elemento vazia
                IList<classeAgTelDTO> lstAgTel = new List<classeAgTelDTO>();

                // abre conexão
                cSql.Open();
                sqlReader = sqlComm.ExecuteReader();
                if (sqlReader.HasRows) // existem dados
                {
                    while (sqlReader.Read())
                    {
                        // instanciar classe para guardar dado
                        classeAgTelDTO objAgTelDTORetorno = new classeAgTelDTO();

                        objAgTelDTORetorno.CodAgenda = Convert.ToInt32(sqlReader["CodAgenda"]);
                        objAgTelDTORetorno.Nome = Convert.ToString(sqlReader["Nome"]);
                        objAgTelDTORetorno.Ddd = Convert.ToString(sqlReader["Ddd"]);
                        objAgTelDTORetorno.Numero = Convert.ToString(sqlReader["Numero"]);
                        objAgTelDTORetorno.Celular = Convert.ToString(sqlReader["Celular"]);
                        objAgTelDTORetorno.Email = Convert.ToString(sqlReader["Email"]);
                        objAgTelDTORetorno.Contato = Convert.ToString(sqlReader["Contato"]);
                        objAgTelDTORetorno.Obs = Convert.ToString(sqlReader["Obs"]);
                        objAgTelDTORetorno.Tipo = Convert.ToString(sqlReader["Tipo"]);

                        // amazena o objeto preenchido em lista
                        lstAgTel.Add(objAgTelDTORetorno);
                    }
                }
                // retorna dados
                return lstAgTel;
            }
        }

    }
}
