/*
 * Stores and loads the certificate dates kept per client in the MySQL table Certidao, and joins to
 * Cliente for a report. Each method opens its own connection from the StringConexao setting inside
 * a using block, so calls share no state and can run in any order. Reads turn each row into a new
 * classeCertidaoDTO and return a list that is empty, not null, when nothing matches. Insert,
 * update and delete return the affected-row count. The certificates are date columns, most with a
 * boolean companion bound as a Bit parameter: Alvara pairs with AlvaraIndeterminado, and
 * Vigilancia, Bombeiro, Outros and Estadual each pair with a matching ...No flag, while Federal,
 * Municipal and Fgts have no flag.
 */
using camadaDTO;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace camadaDados
{
    public class classeCertidaoDados
    {

        /// <summary>
        /// Loads every certificate row for the client in the DTO's CodCliente, the only field read
        /// from the argument. The query has no ORDER BY, so row order is whatever the server
        /// returns.
        /// </summary>
        public IList<classeCertidaoDTO> CarregarGrid(classeCertidaoDTO objListaCertidaoDTO)
        {
            using (MySqlConnection objMySqlConnection = new MySqlConnection())
            {
                objMySqlConnection.ConnectionString = Properties.Settings.Default.StringConexao;
                MySqlCommand objMySqlCommand = new MySqlCommand();
                objMySqlCommand.CommandType = CommandType.Text;
                objMySqlCommand.CommandText = "SELECT * FROM Certidao WHERE CodCliente=@CodCliente";
                objMySqlCommand.Connection = objMySqlConnection;
                objMySqlCommand.Parameters.Add("CodCliente", MySqlDbType.Int32).Value = objListaCertidaoDTO.CodCliente;

                MySqlDataReader objMySqlDataReader;
                IList<classeCertidaoDTO> objLisCertidaoDTO = new List<classeCertidaoDTO>();

                objMySqlConnection.Open();

                objMySqlDataReader = objMySqlCommand.ExecuteReader();
                if (objMySqlDataReader.HasRows)
                {
                    while (objMySqlDataReader.Read())
                    {
                        classeCertidaoDTO objCertidaoDTO = new classeCertidaoDTO();
                        objCertidaoDTO.CodCertidao = Convert.ToInt32(objMySqlDataReader["CodCertidao"]);
                        objCertidaoDTO.CodCliente = Convert.ToInt32(objMySqlDataReader["CodCliente"]);
                        // Dates and flags are converted without a NULL check. Convert.ToDateTime
                        // and Convert.ToBoolean throw on a NULL column, so one incomplete row
                        // fails the whole load.
                        objCertidaoDTO.Alvara = Convert.ToDateTime(objMySqlDataReader["Alvara"]);
                        objCertidaoDTO.AlvaraIndeterminado = Convert.ToBoolean(objMySqlDataReader["AlvaraIndeterminado"]);
                        objCertidaoDTO.Bombeiro = Convert.ToDateTime(objMySqlDataReader["Bombeiro"]);
                        objCertidaoDTO.BombeiroNo = Convert.ToBoolean(objMySqlDataReader["BombeiroNo"]);
                        objCertidaoDTO.Estadual = Convert.ToDateTime(objMySqlDataReader["Estadual"]);
                        objCertidaoDTO.EstadualNo = Convert.ToBoolean(objMySqlDataReader["EstadualNo"]);
                        objCertidaoDTO.Federal = Convert.ToDateTime(objMySqlDataReader["Federal"]);
                        objCertidaoDTO.Fgts = Convert.ToDateTime(objMySqlDataReader["Fgts"]);
                        objCertidaoDTO.Municipal = Convert.ToDateTime(objMySqlDataReader["Municipal"]);
                        objCertidaoDTO.Outros = Convert.ToDateTime(objMySqlDataReader["Outros"]);
                        objCertidaoDTO.OutrosNo = Convert.ToBoolean(objMySqlDataReader["OutrosNo"]);
                        // OutrosObs is the only text column, and a NULL in it becomes an empty
                        // string.
                        objCertidaoDTO.OutrosObs = Convert.ToString(objMySqlDataReader["OutrosObs"]);
                        objCertidaoDTO.Vigilancia = Convert.ToDateTime(objMySqlDataReader["Vigilancia"]);
                        objCertidaoDTO.VigilanciaNo = Convert.ToBoolean(objMySqlDataReader["VigilanciaNo"]);

                        objLisCertidaoDTO.Add(objCertidaoDTO);
                    }
                }
                return objLisCertidaoDTO;
            }
        }

        /// <summary>
        /// Inserts one certificate row linked to the DTO's CodCliente and returns the affected-row
        /// count, which is 1 on success.
        /// </summary>
        public int IncluirCertidao(classeCertidaoDTO objIncCertidaoDTO)
        {
            using (MySqlConnection objMySqlConnection = new MySqlConnection())
            {
                objMySqlConnection.ConnectionString = Properties.Settings.Default.StringConexao;
                MySqlCommand objMySqlCommand = new MySqlCommand();

                objMySqlCommand.CommandType = CommandType.Text;
                // CodCertidao is written as the constant 0, so the DTO's CodCertidao is ignored.
                // The parameters below are matched by name, so the order in which they are added
                // need not follow the column list.
                objMySqlCommand.CommandText = "INSERT INTO Certidao(CodCertidao, CodCliente, Alvara, AlvaraIndeterminado, Vigilancia, VigilanciaNo, Bombeiro, BombeiroNo, Outros, OutrosObs, OutrosNo, Federal, Estadual, EstadualNo, Municipal, Fgts) VALUES(0, @CodCliente, @Alvara, @AlvaraIndeterminado, @Vigilancia, @VigilanciaNo, @Bombeiro, @BombeiroNo, @Outros, @OutrosObs, @OutrosNo, @Federal, @Estadual, @EstadualNo, @Municipal, @Fgts)";
                objMySqlCommand.Connection = objMySqlConnection;
                objMySqlCommand.Parameters.Add("CodCliente", MySqlDbType.Int32).Value = objIncCertidaoDTO.CodCliente;
                objMySqlCommand.Parameters.Add("Alvara", MySqlDbType.DateTime).Value = objIncCertidaoDTO.Alvara;
                // Bit parameters take the C# bool directly, and CarregarGrid reads these flag
                // columns back with Convert.ToBoolean.
                objMySqlCommand.Parameters.Add("AlvaraIndeterminado", MySqlDbType.Bit).Value = objIncCertidaoDTO.AlvaraIndeterminado;

                objMySqlCommand.Parameters.Add("Vigilancia", MySqlDbType.DateTime).Value = objIncCertidaoDTO.Vigilancia;
                objMySqlCommand.Parameters.Add("VigilanciaNo", MySqlDbType.Bit).Value = objIncCertidaoDTO.VigilanciaNo;
                objMySqlCommand.Parameters.Add("Bombeiro", MySqlDbType.DateTime).Value = objIncCertidaoDTO.Bombeiro;
                objMySqlCommand.Parameters.Add("BombeiroNo", MySqlDbType.Bit).Value = objIncCertidaoDTO.BombeiroNo;
                objMySqlCommand.Parameters.Add("Outros", MySqlDbType.DateTime).Value = objIncCertidaoDTO.Outros;
                objMySqlCommand.Parameters.Add("OutrosNo", MySqlDbType.Bit).Value = objIncCertidaoDTO.OutrosNo;
                objMySqlCommand.Parameters.Add("OutrosObs", MySqlDbType.VarChar).Value = objIncCertidaoDTO.OutrosObs;

                objMySqlCommand.Parameters.Add("Federal", MySqlDbType.DateTime).Value = objIncCertidaoDTO.Federal;
                objMySqlCommand.Parameters.Add("Estadual", MySqlDbType.DateTime).Value = objIncCertidaoDTO.Estadual;
                objMySqlCommand.Parameters.Add("EstadualNo", MySqlDbType.Bit).Value = objIncCertidaoDTO.EstadualNo;
                objMySqlCommand.Parameters.Add("Municipal", MySqlDbType.DateTime).Value = objIncCertidaoDTO.Municipal;
                objMySqlCommand.Parameters.Add("Fgts", MySqlDbType.DateTime).Value = objIncCertidaoDTO.Fgts;

                objMySqlConnection.Open();
                int retorno = objMySqlCommand.ExecuteNonQuery();

                return retorno;
            }
        }

        /// <summary>
        /// Rewrites every column of the row whose CodCertidao matches the DTO. Each field is
        /// written with whatever the DTO holds, so the DTO should come from a loaded row with only
        /// the edited fields changed.
        /// </summary>
        public int AlterarCertidao(classeCertidaoDTO objAltCertidaoDTO)
        {
            using (MySqlConnection objMySqlConnection = new MySqlConnection())
            {
                objMySqlConnection.ConnectionString = Properties.Settings.Default.StringConexao;
                MySqlCommand objMySqlCommand = new MySqlCommand();

                objMySqlCommand.CommandType = CommandType.Text;
                // CodCertidao is set to the value it is filtered by, so the key stays fixed.
                // CodCliente is taken from the DTO, though, and a different value moves the
                // certificate to another client.
                objMySqlCommand.CommandText = "UPDATE Certidao SET CodCertidao=@CodCertidao, CodCliente=@CodCliente, Alvara=@Alvara, AlvaraIndeterminado=@AlvaraIndeterminado, Vigilancia=@Vigilancia, VigilanciaNo=@VigilanciaNo, Bombeiro=@Bombeiro, BombeiroNo=@BombeiroNo, Outros=@Outros, OutrosNo=@OutrosNo, OutrosObs=@OutrosObs , Federal=@Federal, Estadual=@Estadual , EstadualNo=@EstadualNo, Municipal=@Municipal, Fgts=@Fgts WHERE CodCertidao=@CodCertidao";

                objMySqlCommand.Connection = objMySqlConnection;
                objMySqlCommand.Parameters.Add("CodCertidao", MySqlDbType.Int32).Value = objAltCertidaoDTO.CodCertidao;
                objMySqlCommand.Parameters.Add("CodCliente", MySqlDbType.Int32).Value = objAltCertidaoDTO.CodCliente;
                objMySqlCommand.Parameters.Add("Alvara", MySqlDbType.DateTime).Value = objAltCertidaoDTO.Alvara;
                objMySqlCommand.Parameters.Add("AlvaraIndeterminado", MySqlDbType.Bit).Value = objAltCertidaoDTO.AlvaraIndeterminado;

                objMySqlCommand.Parameters.Add("Vigilancia", MySqlDbType.DateTime).Value = objAltCertidaoDTO.Vigilancia;
                objMySqlCommand.Parameters.Add("VigilanciaNo", MySqlDbType.Bit).Value = objAltCertidaoDTO.VigilanciaNo;
                objMySqlCommand.Parameters.Add("Bombeiro", MySqlDbType.DateTime).Value = objAltCertidaoDTO.Bombeiro;
                objMySqlCommand.Parameters.Add("BombeiroNo", MySqlDbType.Bit).Value = objAltCertidaoDTO.BombeiroNo;
                objMySqlCommand.Parameters.Add("Outros", MySqlDbType.DateTime).Value = objAltCertidaoDTO.Outros;
                objMySqlCommand.Parameters.Add("OutrosNo", MySqlDbType.Bit).Value = objAltCertidaoDTO.OutrosNo;
                objMySqlCommand.Parameters.Add("OutrosObs", MySqlDbType.VarChar).Value = objAltCertidaoDTO.OutrosObs;

                objMySqlCommand.Parameters.Add("Federal", MySqlDbType.DateTime).Value = objAltCertidaoDTO.Federal;

                objMySqlCommand.Parameters.Add("Estadual", MySqlDbType.DateTime).Value = objAltCertidaoDTO.Estadual;
                objMySqlCommand.Parameters.Add("EstadualNo", MySqlDbType.Bit).Value = objAltCertidaoDTO.EstadualNo;
                objMySqlCommand.Parameters.Add("Municipal", MySqlDbType.DateTime).Value = objAltCertidaoDTO.Municipal;
                objMySqlCommand.Parameters.Add("Fgts", MySqlDbType.DateTime).Value = objAltCertidaoDTO.Fgts;

                objMySqlConnection.Open();
                // The returned count is 0 when no row has that CodCertidao.
                int retorno = objMySqlCommand.ExecuteNonQuery();

                return retorno;
            }
        }

        /// <summary>
        /// Deletes one certificate by CodCertidao, the only field read from the DTO, and returns 0
        /// if that code no longer exists.
        /// </summary>
        public int ExcluirCertidao(classeCertidaoDTO objExcCertidaoDTO)
        {
            using (MySqlConnection objMySqlConnection = new MySqlConnection())
            {
                objMySqlConnection.ConnectionString = Properties.Settings.Default.StringConexao;
                MySqlCommand objMySqlCommand = new MySqlCommand();

                objMySqlCommand.CommandType = CommandType.Text;
                objMySqlCommand.CommandText = "DELETE FROM Certidao WHERE CodCertidao=@CodCertidao";
                objMySqlCommand.Connection = objMySqlConnection;

                objMySqlCommand.Parameters.Add("CodCertidao", MySqlDbType.Int32).Value = objExcCertidaoDTO.CodCertidao;

                objMySqlConnection.Open();
                int retorno = objMySqlCommand.ExecuteNonQuery();

                return retorno;
            }
        }

        /// <summary>
        /// Builds the report list: one entry per certificate of each client whose Status is
        /// 'Ativo', sorted by client name.
        /// </summary>
        public IList<classeCertidaoDTO> CarregarGridRelatorio(classeCertidaoDTO objListaCertidaoDTO)
        {
            using (MySqlConnection objMySqlConnection = new MySqlConnection())
            {
                objMySqlConnection.ConnectionString = Properties.Settings.Default.StringConexao;
                MySqlCommand objMySqlCommand = new MySqlCommand();
                objMySqlCommand.CommandType = CommandType.Text;
                // MySQL accepts INNER JOIN without ON. The WHERE condition on CodCliente keeps
                // only matching pairs, which gives the same rows as joining on that column. Only
                // the client name, CodCertidao and the eight date columns are selected.
                objMySqlCommand.CommandText = "SELECT Cliente.Nome,Certidao.CodCertidao, Certidao.Alvara, Certidao.Vigilancia, Certidao.Bombeiro, Certidao.Outros, Certidao.Federal, Certidao.Estadual, Certidao.Municipal, Certidao.Fgts FROM Certidao INNER JOIN Cliente WHERE Certidao.CodCliente=Cliente.CodCliente  AND Cliente.Status='Ativo' order by Cliente.Nome ASC";
                objMySqlCommand.Connection = objMySqlConnection;

                MySqlDataReader objMySqlDataReader;
                IList<classeCertidaoDTO> objLisCertidaoDTO = new List<classeCertidaoDTO>();

                objMySqlConnection.Open();

                objMySqlDataReader = objMySqlCommand.ExecuteReader();
                if (objMySqlDataReader.HasRows)
                {
                    while (objMySqlDataReader.Read())
                    {
                        classeCertidaoDTO objCertidaoDTO = new classeCertidaoDTO();
                        objCertidaoDTO.CodCertidao = Convert.ToInt32(objMySqlDataReader["CodCertidao"]);
                        // The result column Nome comes from Cliente.Nome and fills NomeCliente.
                        // The flags, OutrosObs and CodCliente are not set by this method, so
                        // report DTOs cannot be passed to AlterarCertidao as they are.
                        objCertidaoDTO.NomeCliente = Convert.ToString(objMySqlDataReader["Nome"]);
                        objCertidaoDTO.Alvara = Convert.ToDateTime(objMySqlDataReader["Alvara"]);
                        objCertidaoDTO.Bombeiro = Convert.ToDateTime(objMySqlDataReader["Bombeiro"]);
                        objCertidaoDTO.Estadual = Convert.ToDateTime(objMySqlDataReader["Estadual"]);
                        objCertidaoDTO.Federal = Convert.ToDateTime(objMySqlDataReader["Federal"]);
                        objCertidaoDTO.Fgts = Convert.ToDateTime(objMySqlDataReader["Fgts"]);
                        objCertidaoDTO.Municipal = Convert.ToDateTime(objMySqlDataReader["Municipal"]);
                        objCertidaoDTO.Outros = Convert.ToDateTime(objMySqlDataReader["Outros"]);
                        objCertidaoDTO.Vigilancia = Convert.ToDateTime(objMySqlDataReader["Vigilancia"]);

                        objLisCertidaoDTO.Add(objCertidaoDTO);
                    }
                }
                return objLisCertidaoDTO;
            }
        }
    }
}
