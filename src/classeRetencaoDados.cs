/*
 * Reads and writes rows of the MySQL table Retencao through classeRetencaoDTO. Each call takes its
 * own connection from the StringConexao setting, and a using block disposes it. CarregarGrid lists
 * one client's rows by date, and RelRetencao lists every row of a given year joined to its Cliente
 * row to add the client's name. The three write methods insert, overwrite or delete a row by
 * CodRetencao and return the row count from ExecuteNonQuery. No state is kept between calls, so
 * the methods can run in any order.
 */
using camadaDTO;
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;

namespace camadaDados
{
    /// <summary>
    /// Keeps no fields; each method builds, runs and disposes its own command and connection.
    /// </summary>
    public class classeRetencaoDados
    {
        //CARREGAR GRID
        public IList<classeRetencaoDTO> CarregarGrid(classeRetencaoDTO objCarRetencao)
        {
            using (MySqlConnection objConexao = new MySqlConnection())
            {
                objConexao.ConnectionString = Properties.Settings.Default.StringConexao;    

                MySqlCommand objComando = new MySqlCommand();
                objComando.CommandType = CommandType.Text;
                // Only rows with the DTO's CodCliente are returned, oldest Data first; no other
                // DTO property is read.
                objComando.CommandText = "SELECT * FROM Retencao WHERE CodCliente=@CodCliente order by Data ASC";
                objComando.Connection = objConexao;

                // As in the other commands, the name is given without @ and is matched to the
                // @CodCliente placeholder by name.
                objComando.Parameters.Add("CodCliente", MySqlDbType.Int32).Value = objCarRetencao.CodCliente;

                MySqlDataReader objDR;
                IList<classeRetencaoDTO> listaRetencao = new List<classeRetencaoDTO>();

                objConexao.Open();
                objDR = objComando.ExecuteReader();

                // With no rows the empty list is returned, never null.
                if (objDR.HasRows == true)
                {
                    while (objDR.Read() == true)
                    {
                        classeRetencaoDTO objReten = new classeRetencaoDTO();

                        // A NULL in an int, date or decimal column makes its Convert call throw,
                        // while NULL in a text column becomes an empty string.
                        objReten.CodRetencao = Convert.ToInt32(objDR["CodRetencao"]);
                        objReten.CodCliente = Convert.ToInt32(objDR["CodCliente"]);
                        objReten.CnpjCpfPrestador = Convert.ToString(objDR["CnpjCpfPrestador"]);
                        objReten.NomePrestador = Convert.ToString(objDR["NomePrestador"]);
                        objReten.NrNf = Convert.ToString(objDR["NrNf"]);
                        objReten.Data = Convert.ToDateTime(objDR["Data"]);
                        objReten.NomeImposto = Convert.ToString(objDR["NomeImposto"]);
                        objReten.ValorBrutoNf = Convert.ToDecimal(objDR["ValorBrutoNf"]);
                        objReten.ValorRetido = Convert.ToDecimal(objDR["ValorRetido"]);
                        objReten.Obs = Convert.ToString(objDR["Obs"]);

                        listaRetencao.Add(objReten);
                    }
                }

                return listaRetencao;
            }
        }

        //CARREGAR RELATORIO
        public IList<classeRetencaoDTO> RelRetencao(classeRetencaoDTO objCarrRetencao)
        {
            using (MySqlConnection objConexao = new MySqlConnection())
            {
                objConexao.ConnectionString = Properties.Settings.Default.StringConexao;
                
                MySqlCommand objComando = new MySqlCommand();
                objComando.CommandType = CommandType.Text;
                // The INNER JOIN leaves out any retention whose CodCliente has no Cliente row.
                // YEAR(Retencao.Data) compares only the year, so an Ano of N returns every row
                // dated in year N, sorted by client name and then by date.
                objComando.CommandText = "SELECT * FROM Retencao INNER JOIN Cliente ON Retencao.CodCliente=Cliente.CodCliente WHERE YEAR(Retencao.Data) = @Data order by Cliente.Nome ASC, Retencao.Data ASC";
                objComando.Connection = objConexao;

                // Though named Data, this parameter carries the integer Ano, which is compared
                // with the number YEAR() returns.
                objComando.Parameters.Add("Data", MySqlDbType.Int32).Value = objCarrRetencao.Ano;

                MySqlDataReader objDR;
                IList<classeRetencaoDTO> listaRetencao = new List<classeRetencaoDTO>();

                objConexao.Open();
                objDR = objComando.ExecuteReader();

                if(objDR.HasRows == true)
                {
                    while(objDR.Read() == true)
                    {
                        classeRetencaoDTO objrelRetencao = new classeRetencaoDTO();

                        objrelRetencao.CodRetencao = Convert.ToInt32(objDR["CodRetencao"]);
                        // CodCliente exists in both joined tables, but the join condition makes
                        // the two equal, so either column gives the same value.
                        objrelRetencao.CodCliente = Convert.ToInt32(objDR["CodCliente"]);
                        objrelRetencao.CnpjCpfPrestador = Convert.ToString(objDR["CnpjCpfPrestador"]);
                        objrelRetencao.NomePrestador = Convert.ToString(objDR["NomePrestador"]);
                        objrelRetencao.NrNf = Convert.ToString(objDR["NrNf"]);
                        objrelRetencao.Data = Convert.ToDateTime(objDR["Data"]);
                        objrelRetencao.NomeImposto = Convert.ToString(objDR["NomeImposto"]);
                        objrelRetencao.ValorBrutoNf = Convert.ToDecimal(objDR["ValorBrutoNf"]);
                        objrelRetencao.ValorRetido = Convert.ToDecimal(objDR["ValorRetido"]);
                        objrelRetencao.Obs = Convert.ToString(objDR["Obs"]);
                        // Nome comes from the joined Cliente row; CarregarGrid does not fill
                        // NomeCliente, so only this method sets it.
                        objrelRetencao.NomeCliente = Convert.ToString(objDR["Nome"]);

                        listaRetencao.Add(objrelRetencao);
                    }
                }
                return listaRetencao;
            }
        }

        //INCLUIR  RETENCAO 
        public int IncluirRetencao(classeRetencaoDTO objIncRetencaoDTO)
        {
            using (MySqlConnection objConexao = new MySqlConnection()) 
            {
                objConexao.ConnectionString = Properties.Settings.Default.StringConexao;

                MySqlCommand objComando = new MySqlCommand();
                objComando.CommandType = CommandType.Text;
                // CodRetencao is sent as the literal 0, so the DTO's CodRetencao is not used on
                // insert.
                objComando.CommandText = "INSERT INTO Retencao(CodRetencao, CodCliente, CnpjCpfPrestador, NomePrestador, NrNf, Data, NomeImposto, ValorBrutoNf, ValorRetido, Obs) VALUES(0, @CodCliente, @CnpjCpfPrestador, @NomePrestador, @NrNf, @Data, @NomeImposto, @ValorBrutoNf, @ValorRetido, @Obs)";
                objComando.Connection = objConexao;

                objComando.Parameters.Add("CodCliente", MySqlDbType.Int32).Value = objIncRetencaoDTO.CodCliente;
                objComando.Parameters.Add("CnpjCpfPrestador", MySqlDbType.VarChar).Value = objIncRetencaoDTO.CnpjCpfPrestador;
                objComando.Parameters.Add("NomePrestador", MySqlDbType.VarChar).Value = objIncRetencaoDTO.NomePrestador;
                objComando.Parameters.Add("NrNf", MySqlDbType.VarChar).Value = objIncRetencaoDTO.NrNf;
                objComando.Parameters.Add("Data", MySqlDbType.DateTime).Value = objIncRetencaoDTO.Data;
                objComando.Parameters.Add("NomeImposto",MySqlDbType.VarChar).Value = objIncRetencaoDTO.NomeImposto;
                objComando.Parameters.Add("ValorBrutoNf",MySqlDbType.Decimal).Value = objIncRetencaoDTO.ValorBrutoNf;
                objComando.Parameters.Add("ValorRetido",MySqlDbType.Decimal).Value = objIncRetencaoDTO.ValorRetido;
                objComando.Parameters.Add("Obs", MySqlDbType.VarChar).Value = objIncRetencaoDTO.Obs;

                objConexao.Open();
                // Returns the row count the server reports for the insert.
                int intLinha = objComando.ExecuteNonQuery();

                return intLinha;
            }
        }

        //ALTERAR RETENCAO
        public int AlterarRetencao(classeRetencaoDTO objAltRetencaoDTO)
        {
            using (MySqlConnection objConexao = new MySqlConnection())
            {
                objConexao.ConnectionString = Properties.Settings.Default.StringConexao;

                MySqlCommand objComando = new MySqlCommand();
                objComando.CommandType = CommandType.Text;
                // CodRetencao is set to the same value it is matched on, so the key stays. All
                // other columns are overwritten, CodCliente included, so an update can move a
                // retention to another client.
                objComando.CommandText = "UPDATE Retencao SET CodRetencao=@CodRetencao, CodCliente=@CodCliente, CnpjCpfPrestador=@CnpjCpfPrestador, NomePrestador=@NomePrestador, NrNf=@NrNf, Data=@Data, NomeImposto=@NomeImposto, ValorBrutoNf=@ValorBrutoNf, ValorRetido=@ValorRetido, Obs=@Obs WHERE CodRetencao=@CodRetencao";
                objComando.Connection = objConexao;

                // Selects the row to change; if no row has this code nothing is written and the
                // count is 0.
                objComando.Parameters.Add("CodRetencao", MySqlDbType.Int32).Value = objAltRetencaoDTO.CodRetencao;
                objComando.Parameters.Add("CodCliente", MySqlDbType.Int32).Value = objAltRetencaoDTO.CodCliente;
                objComando.Parameters.Add("CnpjCpfPrestador", MySqlDbType.VarChar).Value = objAltRetencaoDTO.CnpjCpfPrestador;
                objComando.Parameters.Add("NomePrestador", MySqlDbType.VarChar).Value = objAltRetencaoDTO.NomePrestador;
                objComando.Parameters.Add("NrNf", MySqlDbType.VarChar).Value = objAltRetencaoDTO.NrNf;
                objComando.Parameters.Add("Data", MySqlDbType.DateTime).Value = objAltRetencaoDTO.Data;
                objComando.Parameters.Add("NomeImposto", MySqlDbType.VarChar).Value = objAltRetencaoDTO.NomeImposto;
                objComando.Parameters.Add("ValorBrutoNf", MySqlDbType.Decimal).Value = objAltRetencaoDTO.ValorBrutoNf;
                objComando.Parameters.Add("ValorRetido", MySqlDbType.Decimal).Value = objAltRetencaoDTO.ValorRetido;
                objComando.Parameters.Add("Obs", MySqlDbType.VarChar).Value = objAltRetencaoDTO.Obs;

                objConexao.Open();
                // The count lets the caller see whether a row was written.
                int intLinha = objComando.ExecuteNonQuery();

                return intLinha;
            }
        }

        //EXCLUIR RETENCAO
        public int ExcluirRetencao(classeRetencaoDTO objExcRetencaoDTO)
        {
            using (MySqlConnection objConexao = new MySqlConnection())
            {
                objConexao.ConnectionString = Properties.Settings.Default.StringConexao;

                MySqlCommand objComando = new MySqlCommand();
                objComando.CommandType = CommandType.Text;
                // Only the DTO's CodRetencao is read; every row with that code is removed.
                objComando.CommandText = "DELETE FROM Retencao WHERE CodRetencao=@CodRetencao";
                objComando.Connection = objConexao;

                objComando.Parameters.Add("CodRetencao", MySqlDbType.Int32).Value = objExcRetencaoDTO.CodRetencao;

                objConexao.Open();
                // A result of 0 means no row had the code.
                int intLinha = objComando.ExecuteNonQuery();

                return intLinha;
            }
        }
    }
}
