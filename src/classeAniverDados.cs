/*
 * Reads and writes birthday records in the MySQL table Aniversario, one public method per
 * operation. Every method builds its own connection from the StringConexao setting inside a using
 * block, so calls share no state, need no set order, and the connection is closed when the method
 * returns or throws. Queries map each row into a new classeAniverDTO and return a list, which is
 * empty rather than null when no row matches. The insert, update and delete methods return the
 * affected-row count reported by ExecuteNonQuery.
 */
using camadaDTO;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace camadaDados
{
    public class classeAniverDados
    {
        /// <summary>
        /// Lists the people born in the current month, ordered by day of month. Only Nome and Nasc
        /// are filled on each DTO; CodAniver and Obs are not set here, so a caller that needs them
        /// must use CarregarGrid.
        /// </summary>
        public IList<classeAniverDTO> CarregarGridMes()
        {
            using (MySqlConnection objMySqlConnection = new MySqlConnection())
            {
                objMySqlConnection.ConnectionString = Properties.Settings.Default.StringConexao;
                MySqlCommand objMySqlCommand = new MySqlCommand();
                objMySqlCommand.CommandType = CommandType.Text;
                objMySqlCommand.CommandText = "SELECT Nome, Nascimento FROM Aniversario WHERE MONTH(Nascimento) = @mesAtual order by DAY(Nascimento)";
                objMySqlCommand.Connection = objMySqlConnection;

                // The month is passed as a two-digit string, for example "03" in March. MySQL
                // converts it to the number 3 when comparing with MONTH(Nascimento), so the
                // leading zero does not stop the match. The month comes from the clock of the
                // machine running this code, not from the database server.
                objMySqlCommand.Parameters.Add("mesAtual", MySqlDbType.VarChar).Value = DateTime.Today.ToString("MM");

                MySqlDataReader objMySqlDataReader;
                IList<classeAniverDTO> objLisAniverDTO = new List<classeAniverDTO>();

                objMySqlConnection.Open();

                objMySqlDataReader = objMySqlCommand.ExecuteReader();
                // HasRows only guards the loop; with no rows the method still returns the empty
                // list.
                if (objMySqlDataReader.HasRows)
                {
                    while (objMySqlDataReader.Read())
                    {
                        classeAniverDTO objCarregarGridMesDTO = new classeAniverDTO();
                        objCarregarGridMesDTO.Nome = Convert.ToString(objMySqlDataReader["Nome"]);
                        // Convert.ToDateTime throws on a NULL Nascimento, so one row without a
                        // birth date makes the whole call fail.
                        objCarregarGridMesDTO.Nasc = Convert.ToDateTime(objMySqlDataReader["Nascimento"]);
                        objLisAniverDTO.Add(objCarregarGridMesDTO);
                    }
                }
                return objLisAniverDTO;
            }
        }

        /// <summary>
        /// Returns every record with all four columns, sorted by name ascending.
        /// </summary>
        public IList<classeAniverDTO> CarregarGrid()
        {
            using (MySqlConnection objMySqlConnection = new MySqlConnection())
            {
                objMySqlConnection.ConnectionString = Properties.Settings.Default.StringConexao;
                MySqlCommand objMySqlCommand = new MySqlCommand();
                objMySqlCommand.CommandType = CommandType.Text;
                objMySqlCommand.CommandText = "SELECT * FROM Aniversario order by Nome ASC";
                objMySqlCommand.Connection = objMySqlConnection;

                MySqlDataReader objMySqlDataReader;
                IList<classeAniverDTO> objLisAniverDTO = new List<classeAniverDTO>();

                objMySqlConnection.Open();

                objMySqlDataReader = objMySqlCommand.ExecuteReader();
                if (objMySqlDataReader.HasRows)
                {
                    while (objMySqlDataReader.Read())
                    {
                        classeAniverDTO objAniverDTO = new classeAniverDTO();
                        objAniverDTO.CodAniver = Convert.ToInt32(objMySqlDataReader["CodAniver"]);
                        objAniverDTO.Nome = Convert.ToString(objMySqlDataReader["Nome"]);
                        objAniverDTO.Nasc = Convert.ToDateTime(objMySqlDataReader["Nascimento"]);
                        // Convert.ToString turns a NULL Obs into an empty string, so callers see
                        // "" rather than null.
                        objAniverDTO.Obs = Convert.ToString(objMySqlDataReader["Obs"]);
                        objLisAniverDTO.Add(objAniverDTO);
                    }
                }
                return objLisAniverDTO;
            }
        }

        /// <summary>
        /// Searches by partial name; only Nome is read from the argument DTO.
        /// </summary>
        public IList<classeAniverDTO> ProcurarAniver(classeAniverDTO objProcAniverDTO)
        {
            using (MySqlConnection objMySqlConnection = new MySqlConnection())
            {
                objMySqlConnection.ConnectionString = Properties.Settings.Default.StringConexao;
                MySqlCommand objMySqlCommand = new MySqlCommand();
                objMySqlCommand.CommandType = CommandType.Text;
                // The parameter sits between two '%' literals, and MySQL joins adjacent string
                // literals, so a Nome of "ana" acts as the pattern '%ana%' and matches it anywhere
                // in the name. A % or _ in the input also works as a wildcard.
                objMySqlCommand.CommandText = "SELECT * FROM Aniversario WHERE Nome LIKE '%' @Nome '%' order by Nome ASC";
                objMySqlCommand.Connection = objMySqlConnection;
                objMySqlCommand.Parameters.Add("Nome", MySqlDbType.VarChar).Value = objProcAniverDTO.Nome;

                MySqlDataReader objMySqlDataReader;
                IList<classeAniverDTO> objLisAniverDTO = new List<classeAniverDTO>();

                objMySqlConnection.Open();

                objMySqlDataReader = objMySqlCommand.ExecuteReader();
                if (objMySqlDataReader.HasRows)
                {
                    while (objMySqlDataReader.Read())
                    {
                        classeAniverDTO objAniverDTO = new classeAniverDTO();
                        objAniverDTO.CodAniver = Convert.ToInt32(objMySqlDataReader["CodAniver"]);
                        objAniverDTO.Nome = Convert.ToString(objMySqlDataReader["Nome"]);
                        objAniverDTO.Nasc = Convert.ToDateTime(objMySqlDataReader["Nascimento"]);
                        objAniverDTO.Obs = Convert.ToString(objMySqlDataReader["Obs"]);
                        objLisAniverDTO.Add(objAniverDTO);
                    }
                }
                return objLisAniverDTO;
            }
        }

        /// <summary>
        /// Inserts one record from the DTO and returns the affected-row count, which is 1 when the
        /// row is written.
        /// </summary>
        public int IncluirAniver(classeAniverDTO objIncluirAniverDTO)
        {
            using (MySqlConnection objMySqlConnection = new MySqlConnection())
            {
                objMySqlConnection.ConnectionString = Properties.Settings.Default.StringConexao;

                MySqlCommand objMySqlCommand = new MySqlCommand();

                objMySqlCommand.CommandType = CommandType.Text;
                // CodAniver is sent as the constant 0 rather than the DTO's value, so whatever
                // CodAniver the caller sets is ignored by the insert.
                objMySqlCommand.CommandText = "INSERT INTO Aniversario(CodAniver, Nome, Nascimento, Obs) VALUES(0, @Nome, @Nascimento, @Obs)";
                objMySqlCommand.Connection = objMySqlConnection;

                objMySqlCommand.Parameters.Add("Nome", MySqlDbType.VarChar).Value = objIncluirAniverDTO.Nome;
                objMySqlCommand.Parameters.Add("Nascimento", MySqlDbType.DateTime).Value = objIncluirAniverDTO.Nasc;
                objMySqlCommand.Parameters.Add("Obs", MySqlDbType.VarChar).Value = objIncluirAniverDTO.Obs;

                objMySqlConnection.Open();
                int retorno = objMySqlCommand.ExecuteNonQuery();

                return retorno;
            }
        }

        /// <summary>
        /// Rewrites the row whose CodAniver matches the DTO. The result is 0 when no row has that
        /// code.
        /// </summary>
        public int AlterarAniver(classeAniverDTO objAlterarAniverDTO)
        {
            using (MySqlConnection objMySqlConnection = new MySqlConnection())
            {
                objMySqlConnection.ConnectionString = Properties.Settings.Default.StringConexao;

                MySqlCommand objMySqlCommand = new MySqlCommand();

                objMySqlCommand.CommandType = CommandType.Text;
                // CodAniver is assigned the same value it is filtered by, so the key itself never
                // changes. Nome, Nascimento and Obs are all overwritten, so the DTO must carry
                // every current value, not just the edited one.
                objMySqlCommand.CommandText = "UPDATE Aniversario SET CodAniver=@CodAniver, Nome=@Nome, Nascimento=@Nascimento, Obs=@Obs WHERE CodAniver=@CodAniver";
                objMySqlCommand.Connection = objMySqlConnection;

                objMySqlCommand.Parameters.Add("CodAniver", MySqlDbType.Int32).Value = objAlterarAniverDTO.CodAniver;
                objMySqlCommand.Parameters.Add("Nome", MySqlDbType.VarChar).Value = objAlterarAniverDTO.Nome;
                objMySqlCommand.Parameters.Add("Nascimento", MySqlDbType.DateTime).Value = objAlterarAniverDTO.Nasc;
                objMySqlCommand.Parameters.Add("Obs", MySqlDbType.VarChar).Value = objAlterarAniverDTO.Obs;

                objMySqlConnection.Open();
                int retorno = objMySqlCommand.ExecuteNonQuery();

                return retorno;
            }
        }

        /// <summary>
        /// Deletes by key alone; only CodAniver is read from the DTO, and the result is 0 if that
        /// code no longer exists.
        /// </summary>
        public int ExcluirAniver(classeAniverDTO objExcluirAniverDTO)
        {
            using (MySqlConnection objMySqlConnection = new MySqlConnection())
            {
                objMySqlConnection.ConnectionString = Properties.Settings.Default.StringConexao;

                MySqlCommand objMySqlCommand = new MySqlCommand();

                objMySqlCommand.CommandType = CommandType.Text;
                objMySqlCommand.CommandText = "DELETE FROM Aniversario WHERE CodAniver=@CodAniver";
                objMySqlCommand.Connection = objMySqlConnection;

                objMySqlCommand.Parameters.Add("CodAniver", MySqlDbType.Int32).Value = objExcluirAniverDTO.CodAniver;

                objMySqlConnection.Open();
                int retorno = objMySqlCommand.ExecuteNonQuery();

                return retorno;
            }
        }
    }
}
