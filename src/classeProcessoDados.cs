/*
 * Reads and writes rows of the MySQL table Processo, moving each row to and from a
 * classeProcessoDTO. Every method opens its own connection from the StringConexao setting, builds
 * one parameterized text command and runs it. The using block disposes the connection before the
 * method returns, so no connection or state is shared and the methods can be called in any order.
 * The three write methods return the row count from ExecuteNonQuery. The two read methods copy
 * each reader row into a new DTO and return a list that is empty, not null, when nothing matches.
 */
using camadaDTO;
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;

namespace camadaDados
{
    /// <summary>
    /// Holds no fields; each method is independent, so one instance can be shared or a new one made
    /// per call.
    /// </summary>
    public class classeProcessoDados
    {
        //INCLUIR PROCESSO
        public int IncluirProc(classeProcessoDTO objIncProcessoDTO)
        {
            // A fresh connection for each call; the using block disposes it even when Open or the
            // command throws, and also when the method returns from inside the block.
            using (MySqlConnection objConexao = new MySqlConnection())
            {
                // The connection string is read from the application settings on every call rather
                // than cached.
                objConexao.ConnectionString = Properties.Settings.Default.StringConexao;

                MySqlCommand objComando = new MySqlCommand();
                objComando.CommandType = CommandType.Text;
                // CodProcesso is sent as the literal 0, so whatever the DTO holds in CodProcesso
                // is never used on insert.
                objComando.CommandText = "INSERT INTO Processo(CodProcesso, Cliente, DataInicio, Descricao, Acompanhamento, Honorario, Adiantamento, Custas, Pendencia, Status, DataFim) VALUES(0, @Cliente, @DataInicio, @Descricao, @Acompanhamento, @Honorario, @Adiantamento, @Custas, @Pendencia, @Status, @DataFim)";
                objComando.Connection = objConexao;

                // Parameter names are added without the @ prefix and are matched by name to the @
                // placeholders in the text, so the order of the Add calls does not matter.
                objComando.Parameters.Add("Cliente", MySqlDbType.VarChar).Value = objIncProcessoDTO.Cliente;
                objComando.Parameters.Add("DataInicio", MySqlDbType.DateTime).Value = objIncProcessoDTO.DataInicio;
                objComando.Parameters.Add("Descricao", MySqlDbType.VarChar).Value = objIncProcessoDTO.Descricao;
                objComando.Parameters.Add("Acompanhamento", MySqlDbType.VarChar).Value = objIncProcessoDTO.Acompanhamento;
                objComando.Parameters.Add("Honorario", MySqlDbType.Decimal).Value = objIncProcessoDTO.Honorario;
                objComando.Parameters.Add("Adiantamento", MySqlDbType.Decimal).Value = objIncProcessoDTO.Adiantamento;
                objComando.Parameters.Add("Custas", MySqlDbType.Decimal).Value = objIncProcessoDTO.Custas;
                objComando.Parameters.Add("Pendencia", MySqlDbType.VarChar).Value = objIncProcessoDTO.Pendencia; 
                objComando.Parameters.Add("Status", MySqlDbType.VarChar).Value = objIncProcessoDTO.Status;
                // DataFim goes in as text, not as DateTime like DataInicio, so it is stored in
                // whatever string form the DTO holds; both read methods below read it back with
                // Convert.ToString.
                objComando.Parameters.Add("DataFim", MySqlDbType.VarChar).Value = objIncProcessoDTO.DataFim;

                // The connection is opened only after the command is fully built; ExecuteNonQuery
                // returns the number of rows the server reports for the insert.
                objConexao.Open();
                int intLinha = objComando.ExecuteNonQuery();

                return intLinha;
            }
        }

        //ALTERAR PROCESSO
        public int AlterarProc(classeProcessoDTO objAltProcessoDTO)
        {
            using (MySqlConnection objConexao = new MySqlConnection())
            {
                objConexao.ConnectionString = Properties.Settings.Default.StringConexao;

                MySqlCommand objComando = new MySqlCommand();
                objComando.CommandType = CommandType.Text;
                // CodProcesso is both set and matched with the same value, so the key never
                // changes. Every other column is overwritten with the DTO's values, so a DTO with
                // blank fields blanks those columns.
                objComando.CommandText = "UPDATE Processo SET CodProcesso=@CodProcesso, Cliente=@Cliente, DataInicio=@DataInicio, Descricao=@Descricao, Acompanhamento=@Acompanhamento, Honorario=@Honorario, Adiantamento=@Adiantamento, Custas=@Custas, Pendencia=@Pendencia, Status=@Status, DataFim=@DataFim WHERE CodProcesso=@CodProcesso";
                objComando.Connection = objConexao;

                // Key of the row to update; if no row has this code nothing is written and the
                // returned count is 0.
                objComando.Parameters.Add("CodProcesso", MySqlDbType.Int32).Value = objAltProcessoDTO.CodProcesso; 
                objComando.Parameters.Add("Cliente", MySqlDbType.VarChar).Value = objAltProcessoDTO.Cliente;
                objComando.Parameters.Add("DataInicio", MySqlDbType.DateTime).Value = objAltProcessoDTO.DataInicio;
                objComando.Parameters.Add("Descricao", MySqlDbType.VarChar).Value = objAltProcessoDTO.Descricao;
                objComando.Parameters.Add("Acompanhamento", MySqlDbType.VarChar).Value = objAltProcessoDTO.Acompanhamento;
                objComando.Parameters.Add("Honorario", MySqlDbType.Decimal).Value = objAltProcessoDTO.Honorario;
                objComando.Parameters.Add("Adiantamento", MySqlDbType.Decimal).Value = objAltProcessoDTO.Adiantamento;
                objComando.Parameters.Add("Custas", MySqlDbType.Decimal).Value = objAltProcessoDTO.Custas;
                objComando.Parameters.Add("Pendencia", MySqlDbType.VarChar).Value = objAltProcessoDTO.Pendencia;
                objComando.Parameters.Add("Status", MySqlDbType.VarChar).Value = objAltProcessoDTO.Status;
                objComando.Parameters.Add("DataFim", MySqlDbType.VarChar).Value = objAltProcessoDTO.DataFim;

                objConexao.Open();
                int intLinha = objComando.ExecuteNonQuery();

                return intLinha;
            }
        }

        //EXCLUIR PROCESSO
        public int ExcluirProc(classeProcessoDTO objExcProcessoDTO)
        {
            using (MySqlConnection objConexao = new MySqlConnection())
            {
                objConexao.ConnectionString = Properties.Settings.Default.StringConexao;

                MySqlCommand objComando = new MySqlCommand();
                objComando.CommandType = CommandType.Text;
                // Only the DTO's CodProcesso is read; every row with that code is removed.
                objComando.CommandText = "DELETE FROM Processo WHERE CodProcesso=@CodProcesso";
                objComando.Connection = objConexao;

                objComando.Parameters.Add("CodProcesso", MySqlDbType.Int32).Value = objExcProcessoDTO.CodProcesso;

                objConexao.Open();
                // A result of 0 means no row had the code, which lets a caller tell a missing
                // record from a deleted one.
                int intLinha = objComando.ExecuteNonQuery();

                return intLinha;
            }
        }

        //PROCURAR POR PROCESSO
        public IList<classeProcessoDTO> ProcurarProc(classeProcessoDTO objProcProcessoDTO)
        {
            using (MySqlConnection objConexao = new MySqlConnection())
            {
                objConexao.ConnectionString = Properties.Settings.Default.StringConexao;

                MySqlCommand objComando = new MySqlCommand();
                objComando.CommandType = CommandType.Text;
                // The parameter is substituted as a quoted string between two '%' literals, and
                // MySQL joins adjacent string literals, so the pattern becomes %value%. Searching
                // Sil matches any client name containing Sil, an empty string matches every row,
                // and a % or _ in the input acts as a wildcard.
                objComando.CommandText = "SELECT * FROM Processo WHERE Cliente LIKE '%' @Cliente '%' order by Cliente ASC";
                objComando.Connection = objConexao;

                objComando.Parameters.Add("Cliente", MySqlDbType.VarChar).Value = objProcProcessoDTO.Cliente;

                MySqlDataReader objDR;
                IList<classeProcessoDTO> listaProcesso = new List<classeProcessoDTO>();

                objConexao.Open();
                objDR = objComando.ExecuteReader();

                // With no rows the loop is skipped and the empty list is returned.
                if(objDR.HasRows == true)
                {
                    while(objDR.Read() == true)
                    {
                        classeProcessoDTO objGridProc = new classeProcessoDTO();

                        // Convert.ToInt32, ToDateTime and ToDecimal throw on a NULL column
                        // (DBNull), while Convert.ToString turns NULL into an empty string, so
                        // only the text columns tolerate NULL.
                        objGridProc.CodProcesso = Convert.ToInt32(objDR["CodProcesso"]);
                        objGridProc.Cliente = Convert.ToString(objDR["Cliente"]);
                        objGridProc.DataInicio = Convert.ToDateTime(objDR["DataInicio"]);
                        objGridProc.Descricao = Convert.ToString(objDR["Descricao"]);
                        objGridProc.Acompanhamento = Convert.ToString(objDR["Acompanhamento"]);
                        objGridProc.Honorario = Convert.ToDecimal(objDR["Honorario"]);
                        objGridProc.Adiantamento = Convert.ToDecimal(objDR["Adiantamento"]);
                        objGridProc.Custas = Convert.ToDecimal(objDR["Custas"]);
                        objGridProc.Pendencia = Convert.ToString(objDR["Pendencia"]);
                        objGridProc.Status = Convert.ToString(objDR["Status"]);
                        objGridProc.DataFim = Convert.ToString(objDR["DataFim"]);

                        listaProcesso.Add(objGridProc);
                    }
                }
                return listaProcesso;
            }
        }

        //CARREGAR GRID
        public IList<classeProcessoDTO> CarregarGridProc(classeProcessoDTO objProcessoDTO)
        {
            using (MySqlConnection objConexao = new MySqlConnection())
            {
                objConexao.ConnectionString = Properties.Settings.Default.StringConexao;

                MySqlCommand objComando = new MySqlCommand();
                objComando.CommandType = CommandType.Text;
                // Exact match on Status, unlike the LIKE search in ProcurarProc; rows come back
                // sorted by client name.
                objComando.CommandText = "SELECT * FROM Processo WHERE Status=@Status order by Cliente ASC";
                objComando.Connection = objConexao;

                // Only Status is read from the DTO; the other properties may be left unset.
                objComando.Parameters.Add("Status", MySqlDbType.VarChar).Value = objProcessoDTO.Status;

                MySqlDataReader objDR;
                IList<classeProcessoDTO> listaProcesso = new List<classeProcessoDTO>();

                objConexao.Open();
                objDR = objComando.ExecuteReader();

                if(objDR.HasRows == true)
                {
                    while(objDR.Read() == true)
                    {
                        classeProcessoDTO objGridProc = new classeProcessoDTO();

                        // Same column-to-property mapping as ProcurarProc; a change to the
                        // Processo columns has to be repeated in both loops and in both write
                        // commands.
                        objGridProc.CodProcesso = Convert.ToInt32(objDR["CodProcesso"]);
                        objGridProc.Cliente = Convert.ToString(objDR["Cliente"]);
                        objGridProc.DataInicio = Convert.ToDateTime(objDR["DataInicio"]);
                        objGridProc.Descricao = Convert.ToString(objDR["Descricao"]);
                        objGridProc.Acompanhamento = Convert.ToString(objDR["Acompanhamento"]);
                        objGridProc.Honorario = Convert.ToDecimal(objDR["Honorario"]);
                        objGridProc.Adiantamento = Convert.ToDecimal(objDR["Adiantamento"]);
                        objGridProc.Custas = Convert.ToDecimal(objDR["Custas"]);
                        objGridProc.Pendencia = Convert.ToString(objDR["Pendencia"]);
                        objGridProc.Status = Convert.ToString(objDR["Status"]);
                        objGridProc.DataFim = Convert.ToString(objDR["DataFim"]);

                        listaProcesso.Add(objGridProc);
                    }
                }
                return listaProcesso;
            }
        }


    }
}
