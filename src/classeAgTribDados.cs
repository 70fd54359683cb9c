/*
 * Reads and writes rows of the AgendaTributaria table in MySQL, copying them to or from
 * classeAgTribDTO objects, or into bare DateTime values for the deadline list. Each method opens
 * its own connection from the StringConexao setting inside a using block, runs one parameterized
 * statement, and disposes the connection on return, so calls share no state and need no order. The
 * read methods differ only in their filter and sort: deadlines from today on, every deadline, the
 * rest of the current month, one exact day, or a text search on Descricao. Each read returns an
 * empty list, not null, when nothing matches. Writes return the affected-row count.
 */
using camadaDTO;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;

namespace camadaDados
{
    /// <summary>
    /// Has no fields; every call is independent of the others.
    /// </summary>
    public class classeAgTribDados
    {
        /// <summary>
        /// Returns the entries whose deadline is today or later, soonest first.
        /// </summary>
        public IList<classeAgTribDTO> CarregarGrid()
        {
            using (MySqlConnection cSql = new MySqlConnection())
            {
                // string de conexão
                cSql.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                // comando sql
                MySqlCommand sqlComm = new MySqlCommand();
                sqlComm.CommandType = System.Data.CommandType.Text;
                // @dataAtual is sent as a 'yyyy-MM-dd' string rather than a date value, so MySQL
                // converts it when comparing it with Prazo. Because the test is >=, a deadline
                // falling on today is still listed.
                sqlComm.CommandText = "SELECT * FROM AgendaTributaria WHERE Prazo >= @dataAtual order by Prazo ASC";

                // conecta o MySql no comando
                sqlComm.Connection = cSql;

                sqlComm.Parameters.Add("dataAtual", MySqlDbType.VarChar).Value = System.DateTime.Today.ToString("yyyy-MM-dd"); // data atual da maquina, não do servidor

                MySqlDataReader sqlReader;

                // elemento vazia
                IList<classeAgTribDTO> lstAgTrib = new List<classeAgTribDTO>();

                // abre conexão
                cSql.Open();
                sqlReader = sqlComm.ExecuteReader();
                if (sqlReader.HasRows) // existem dados
                {
                    while (sqlReader.Read())
                    {
                        // instanciar classe para guardar dado
                        classeAgTribDTO objAgTribDTORetorno = new classeAgTribDTO();

                        // Convert.ToInt32 and Convert.ToDateTime throw if CodAgendaTributaria or
                        // Prazo is NULL, whereas the two text columns below become empty strings
                        // when NULL.
                        objAgTribDTORetorno.CodAgendaTributaria = Convert.ToInt32(sqlReader["CodAgendaTributaria"]);
                        objAgTribDTORetorno.PrazoAgendaTributaria = Convert.ToDateTime(sqlReader["Prazo"]); ;
                        objAgTribDTORetorno.DescricaoAgendaTributaria = Convert.ToString(sqlReader["Descricao"]);
                        objAgTribDTORetorno.CompetenciaAgendaTributaria = Convert.ToString(sqlReader["Competencia"]);

                        // amazena o objeto preenchido em lista
                        lstAgTrib.Add(objAgTribDTORetorno);
                    }
                }
                // retorna dados
                return lstAgTrib;
            }
        }

        /// <summary>
        /// Returns the Prazo of every row, with no filter and no ORDER BY, so the order is whatever
        /// the server yields. Two entries on the same day put the same DateTime in the list twice.
        /// Only this column is selected, so no DTO is built.
        /// </summary>
        public IList<DateTime> NegritarCalendario()
        {
            using (MySqlConnection cSql = new MySqlConnection())
            {
                // string de conexão
                cSql.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                // comando sql
                MySqlCommand sqlComm = new MySqlCommand();
                sqlComm.CommandType = System.Data.CommandType.Text;
                sqlComm.CommandText = "SELECT Prazo FROM AgendaTributaria";

                // conecta o MySql no comando
                sqlComm.Connection = cSql;

                MySqlDataReader sqlReader;

                // elemento vazia
                IList<DateTime> lstAgTrib = new List<DateTime>();

                // abre conexão
                cSql.Open();
                sqlReader = sqlComm.ExecuteReader();
                if (sqlReader.HasRows) // existem dados
                {
                    while (sqlReader.Read())
                    {
                        // amazena o objeto preenchido em lista
                        lstAgTrib.Add(Convert.ToDateTime(sqlReader["Prazo"]));
                    }
                }
                // retorna dados
                return lstAgTrib;
            }
        }

        /// <summary>
        /// A row must pass all three conditions. A deadline later in this month passes every test,
        /// while one in the same month of next year fails the year test and one earlier this month
        /// fails the date test.
        /// </summary>
        public IList<classeAgTribDTO> CarregarGridMes()
        {
            using (MySqlConnection cSql = new MySqlConnection())
            {
                // string de conexão
                cSql.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                // comando sql
                MySqlCommand sqlComm = new MySqlCommand();
                sqlComm.CommandType = System.Data.CommandType.Text;
                // Only deadlines from today to the end of the current month of the current year.
                sqlComm.CommandText = "SELECT * FROM AgendaTributaria WHERE MONTH(Prazo) = @mesAtual AND YEAR(Prazo) = @anoAtual AND Prazo >= @dataAtual order by Prazo ASC";

                // conecta o MySql no comando
                sqlComm.Connection = cSql;

                sqlComm.Parameters.Add("dataAtual", MySqlDbType.VarChar).Value = System.DateTime.Today.ToString("yyyy-MM-dd"); // data atual da maquina, não do servidor
                // ToString("MM") gives two digits, so month 3 is sent as "03". MONTH(Prazo)
                // returns the integer 3 and MySQL compares the two as numbers, so the leading zero
                // does not block the match.
                sqlComm.Parameters.Add("mesAtual", MySqlDbType.VarChar).Value = System.DateTime.Today.ToString("MM");
                // The year is sent as an Int32 while the month and day are sent as strings; each
                // of the three reads DateTime.Today separately.
                sqlComm.Parameters.Add("anoAtual", MySqlDbType.Int32).Value = System.DateTime.Today.Year;

                MySqlDataReader sqlReader;

                // elemento vazia
                IList<classeAgTribDTO> lstAgTribMes = new List<classeAgTribDTO>();

                // abre conexão
                cSql.Open();
                sqlReader = sqlComm.ExecuteReader();
                if (sqlReader.HasRows) // existem dados
                {
                    while (sqlReader.Read())
                    {
                        // instanciar classe para guardar dado
                        classeAgTribDTO objAgTribMesDTORetorno = new classeAgTribDTO();

                        objAgTribMesDTORetorno.CodAgendaTributaria = Convert.ToInt32(sqlReader["CodAgendaTributaria"]);
                        objAgTribMesDTORetorno.PrazoAgendaTributaria = Convert.ToDateTime(sqlReader["Prazo"]); ;
                        objAgTribMesDTORetorno.DescricaoAgendaTributaria = Convert.ToString(sqlReader["Descricao"]);
                        objAgTribMesDTORetorno.CompetenciaAgendaTributaria = Convert.ToString(sqlReader["Competencia"]);

                        // amazena o objeto preenchido em lista
                        lstAgTribMes.Add(objAgTribMesDTORetorno);
                    }
                }
                // retorna dados
                return lstAgTribMes;
            }
        }

        /// <summary>
        /// Returns the entries whose Prazo equals the date held in the DTO; only
        /// PrazoAgendaTributaria is read from it.
        /// </summary>
        public IList<classeAgTribDTO> CarregarGridCalendario(classeAgTribDTO objCarregarAgTribDTO)
        {
            using (MySqlConnection cSql = new MySqlConnection())
            {
                // string de conexão
                cSql.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                // comando sql
                MySqlCommand sqlComm = new MySqlCommand();
                sqlComm.CommandType = System.Data.CommandType.Text;
                sqlComm.CommandText = "SELECT * FROM AgendaTributaria WHERE Prazo =@dataCalendario order by Prazo ASC";

                // conecta o MySql no comando
                sqlComm.Connection = cSql;

                // Formatting with "yyyy-MM-dd" keeps only the calendar day of the DTO's value, so
                // any time of day it carries is dropped before the exact-equality test on Prazo.
                sqlComm.Parameters.Add("dataCalendario", MySqlDbType.VarChar).Value = Convert.ToDateTime(objCarregarAgTribDTO.PrazoAgendaTributaria).ToString("yyyy-MM-dd");

                MySqlDataReader sqlReader;

                // elemento vazia
                IList<classeAgTribDTO> lstAgTrib = new List<classeAgTribDTO>();

                // abre conexão
                cSql.Open();
                sqlReader = sqlComm.ExecuteReader();
                if (sqlReader.HasRows) // existem dados
                {
                    while (sqlReader.Read())
                    {
                        // instanciar classe para guardar dado
                        classeAgTribDTO objAgTribDTORetorno = new classeAgTribDTO();

                        objAgTribDTORetorno.CodAgendaTributaria = Convert.ToInt32(sqlReader["CodAgendaTributaria"]);
                        objAgTribDTORetorno.PrazoAgendaTributaria = Convert.ToDateTime(sqlReader["Prazo"]); ;
                        objAgTribDTORetorno.DescricaoAgendaTributaria = Convert.ToString(sqlReader["Descricao"]);
                        objAgTribDTORetorno.CompetenciaAgendaTributaria = Convert.ToString(sqlReader["Competencia"]);

                        // amazena o objeto preenchido em lista
                        lstAgTrib.Add(objAgTribDTORetorno);
                    }
                }
                // retorna dados
                return lstAgTrib;
            }
        }

        /// <summary>
        /// Text search that is sorted by Descricao rather than by deadline; only
        /// DescricaoAgendaTributaria is read from the DTO.
        /// </summary>
        public IList<classeAgTribDTO> ProcurarAgendaTributaria(classeAgTribDTO objProcurarAgTribDTO)
        {
            using (MySqlConnection cSql = new MySqlConnection())
            {
                // string de conexão
                cSql.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                // comando sql
                MySqlCommand sqlComm = new MySqlCommand();
                sqlComm.CommandType = System.Data.CommandType.Text;
                // The connector substitutes @Descricao as a quoted literal, and MySQL joins it
                // with the adjacent '%' literals into a contains pattern, so "IR" becomes '%IR%'.
                // An empty description matches every row whose Descricao is not NULL.
                sqlComm.CommandText = "SELECT * FROM AgendaTributaria WHERE Descricao LIKE '%' @Descricao '%' order by Descricao ASC";

                // conecta o MySql no comando
                sqlComm.Connection = cSql;
                sqlComm.Parameters.Add("Descricao", MySqlDbType.VarChar).Value = objProcurarAgTribDTO.DescricaoAgendaTributaria;

                MySqlDataReader sqlReader;

                // elemento vazia
                IList<classeAgTribDTO> lstAgTrib = new List<classeAgTribDTO>();

                // abre conexão
                cSql.Open();
                sqlReader = sqlComm.ExecuteReader();
                if (sqlReader.HasRows) // existem dados
                {
                    while (sqlReader.Read())
                    {
                        // instanciar classe para guardar dado
                        classeAgTribDTO objAgTribDTORetorno = new classeAgTribDTO();

                        objAgTribDTORetorno.CodAgendaTributaria = Convert.ToInt32(sqlReader["CodAgendaTributaria"]);
                        objAgTribDTORetorno.PrazoAgendaTributaria = Convert.ToDateTime(sqlReader["Prazo"]); ;
                        objAgTribDTORetorno.DescricaoAgendaTributaria = Convert.ToString(sqlReader["Descricao"]);
                        objAgTribDTORetorno.CompetenciaAgendaTributaria = Convert.ToString(sqlReader["Competencia"]);

                        // amazena o objeto preenchido em lista
                        lstAgTrib.Add(objAgTribDTORetorno);
                    }
                }
                // retorna dados
                return lstAgTrib;
            }
        }

        /// <summary>
        /// Inserts one deadline. The key column receives the literal 0 from the SQL text, so the
        /// DTO's CodAgendaTributaria is not read. Prazo is passed as a DateTime parameter, time of
        /// day included, unlike the date strings used by the read methods. Returns 1 for a
        /// successful insert.
        /// </summary>
        public int IncluirAgendaTributaria(classeAgTribDTO objIncluirAgTribDTO)
        {
            using (MySqlConnection cSql = new MySqlConnection())
            {
                cSql.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                MySqlCommand sqlComm = new MySqlCommand();
                sqlComm.CommandType = System.Data.CommandType.Text;
                sqlComm.CommandText = "INSERT INTO AgendaTributaria(CodAgendaTributaria, Prazo, Descricao, Competencia) " +
                                      "VALUES(0, @Prazo, @Descricao, @Competencia)";

                sqlComm.Connection = cSql;
                sqlComm.Parameters.Add("Prazo", MySqlDbType.DateTime).Value = objIncluirAgTribDTO.PrazoAgendaTributaria;
                sqlComm.Parameters.Add("Descricao", MySqlDbType.VarChar).Value = objIncluirAgTribDTO.DescricaoAgendaTributaria;
                sqlComm.Parameters.Add("Competencia", MySqlDbType.VarChar).Value = objIncluirAgTribDTO.CompetenciaAgendaTributaria;

                cSql.Open();
                int resultado = sqlComm.ExecuteNonQuery();
                return resultado;
            }
        }

        /// <summary>
        /// Overwrites Prazo, Descricao and Competencia of the row matched by CodAgendaTributaria,
        /// so the DTO must carry the whole record. The key is assigned the value it was matched on
        /// and never changes. Returns 0 when no row has that key.
        /// </summary>
        public int AlterarAgendaTributaria(classeAgTribDTO objAlterarAgTribDTO)
        {
            using (MySqlConnection cSql = new MySqlConnection())
            {
                cSql.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                MySqlCommand sqlComm = new MySqlCommand();
                sqlComm.CommandType = System.Data.CommandType.Text;
                sqlComm.CommandText = "UPDATE AgendaTributaria SET CodAgendaTributaria=@CodAgendaTributaria, Prazo=@Prazo, Descricao=@Descricao, Competencia=@Competencia WHERE CodAgendaTributaria=@CodAgendaTributaria";

                sqlComm.Connection = cSql;
                sqlComm.Parameters.Add("CodAgendaTributaria", MySqlDbType.Int32).Value = objAlterarAgTribDTO.CodAgendaTributaria;
                sqlComm.Parameters.Add("Prazo", MySqlDbType.DateTime).Value = objAlterarAgTribDTO.PrazoAgendaTributaria;
                sqlComm.Parameters.Add("Descricao", MySqlDbType.VarChar).Value = objAlterarAgTribDTO.DescricaoAgendaTributaria;
                sqlComm.Parameters.Add("Competencia", MySqlDbType.VarChar).Value = objAlterarAgTribDTO.CompetenciaAgendaTributaria;

                cSql.Open();
                int resultado = sqlComm.ExecuteNonQuery();
                return resultado;
            }
        }

        /// <summary>
        /// Deletes by CodAgendaTributaria only and returns the number of rows removed, which is 0
        /// when the key is absent.
        /// </summary>
        public int ExcluirAgendaTributaria(classeAgTribDTO objExcluirAgTribDTO)
        {
            using (MySqlConnection cSql = new MySqlConnection())
            {
                cSql.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                MySqlCommand sqlComm = new MySqlCommand();
                sqlComm.CommandType = System.Data.CommandType.Text;
                sqlComm.CommandText = "DELETE FROM AgendaTributaria WHERE CodAgendaTributaria=@CodAgendaTributaria";

                sqlComm.Connection = cSql;
                sqlComm.Parameters.Add("CodAgendaTributaria", MySqlDbType.Int32).Value = objExcluirAgTribDTO.CodAgendaTributaria;

                cSql.Open();
                int resultado = sqlComm.ExecuteNonQuery();
                return resultado;
            }
        }
    }
}
