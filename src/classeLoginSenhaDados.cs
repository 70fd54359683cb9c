/*
 * Keeps per-client login records in LoginSenha, each with an Orgao, a login, a password and notes,
 * and lists them for one client or for all clients with the client's name. The password is handled
 * only inside SQL: writes wrap @Senha in aes_encrypt, and reads turn the stored bytes back into
 * text with AES_DECRYPT and CAST as CHAR. Each method opens its own connection from StringConexao,
 * runs one statement and closes the connection before returning, so calls can come in any order.
 * Reads return lists of classeLoginSenhaDTO, and writes return the affected row count.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using camadaDTO;

namespace camadaDados
{
    /// <summary>
    /// Data access for the LoginSenha table. Passwords are stored encrypted with MySQL AES_ENCRYPT
    /// and decrypted in the SELECT queries. Every statement here takes the key from the setting
    /// ChaveLoginSenha, so stored passwords decrypt only while it stays the same.
    /// </summary>
    public class classeLoginSenhaDados
    {
        //Inclui o login na tabela LoginSenha de acordo com os campos preenchidos em tela
        public int IncluirLogSenha(classeLoginSenhaDTO objIncluirLogSenhaDTO)
        {
            using (MySqlConnection objConexaoBD = new MySqlConnection())
            {
                objConexaoBD.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;
                MySqlCommand objSqlCommand = new MySqlCommand();
                objSqlCommand.CommandType = System.Data.CommandType.Text;
                // The literal 0 for CodLogin lets MySQL assign the next code when that column is
                // AUTO_INCREMENT under the default SQL mode. Encryption runs on the server, so the
                // plain password is what travels in the @Senha parameter.
                objSqlCommand.CommandText = "INSERT INTO LoginSenha(CodLogin, CodCliente, Orgao, Login, Senha, Obs) VALUES(0, @CodCliente, @Orgao, @login, aes_encrypt(@Senha, @Chave), @Obs)";
                objSqlCommand.Connection = objConexaoBD;
                // Parameters are bound by name, so adding Chave before the others has no effect on
                // their positions in the SQL.
                objSqlCommand.Parameters.Add("Chave", MySqlDbType.VarChar).Value = camadaDados.Properties.Settings.Default.ChaveLoginSenha;

                objSqlCommand.Parameters.Add("CodCliente", MySqlDbType.Int32).Value = objIncluirLogSenhaDTO.CodCliente;
                objSqlCommand.Parameters.Add("Orgao", MySqlDbType.VarChar).Value = objIncluirLogSenhaDTO.Orgao;
                objSqlCommand.Parameters.Add("Login", MySqlDbType.VarChar).Value = objIncluirLogSenhaDTO.Login;
                objSqlCommand.Parameters.Add("Senha", MySqlDbType.VarChar).Value = objIncluirLogSenhaDTO.Senha;
                objSqlCommand.Parameters.Add("Obs", MySqlDbType.VarChar).Value = objIncluirLogSenhaDTO.Obs;

                objConexaoBD.Open();
                int IncluirLogSenha = objSqlCommand.ExecuteNonQuery();

                return IncluirLogSenha;
            }
        }
        //Carrega o login escolhido e atualiza o login conforme o campo alterado
        public int AlterarLogSenha(classeLoginSenhaDTO objAltLogSenhaDTO)
        {
            using (MySqlConnection objConexaoBD = new MySqlConnection())
            {
                objConexaoBD.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;
                MySqlCommand objSqlCommand = new MySqlCommand();
                objSqlCommand.CommandType = System.Data.CommandType.Text;
                // Senha is re-encrypted from @Senha on every update, so the DTO must hold the
                // plain password even when only Obs or Orgao changed. An empty Senha stores the
                // encryption of an empty string. CodLogin is written back unchanged, and a code
                // with no row gives 0.
                objSqlCommand.CommandText = "UPDATE LoginSenha SET CodLogin=@CodLogin, CodCliente=@CodCliente, Orgao=@Orgao, Login=@Login, Senha=aes_encrypt(@Senha, @Chave), Obs=@Obs WHERE CodLogin=@CodLogin";
                objSqlCommand.Connection = objConexaoBD;
                objSqlCommand.Parameters.Add("Chave", MySqlDbType.VarChar).Value = camadaDados.Properties.Settings.Default.ChaveLoginSenha;

                objSqlCommand.Parameters.Add("CodLogin", MySqlDbType.Int32).Value = objAltLogSenhaDTO.CodLogin;
                objSqlCommand.Parameters.Add("CodCliente", MySqlDbType.Int32).Value = objAltLogSenhaDTO.CodCliente;
                objSqlCommand.Parameters.Add("Orgao", MySqlDbType.VarChar).Value = objAltLogSenhaDTO.Orgao;
                objSqlCommand.Parameters.Add("Login", MySqlDbType.VarChar).Value = objAltLogSenhaDTO.Login;
                objSqlCommand.Parameters.Add("Senha", MySqlDbType.VarChar).Value = objAltLogSenhaDTO.Senha;
                objSqlCommand.Parameters.Add("Obs", MySqlDbType.VarChar).Value = objAltLogSenhaDTO.Obs;

                objConexaoBD.Open();
                int AltLogSenha = objSqlCommand.ExecuteNonQuery();

                return AltLogSenha;
            }
        }

        //Carrega os logins caso os campos passados estejam corretos e exclui o login da tabela LoginSenha
        public int ExcluirLogSenha(classeLoginSenhaDTO objExcluirLogSenhaDTO)
        {
            using (MySqlConnection objConexaoBD = new MySqlConnection())
            {
                objConexaoBD.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;
                MySqlCommand objSqlCommand = new MySqlCommand();
                objSqlCommand.CommandType = System.Data.CommandType.Text;
                // Needs no key because only CodLogin is read from the DTO; returns 0 when no row
                // has that code.
                objSqlCommand.CommandText = "DELETE FROM LoginSenha WHERE CodLogin=@CodLogin";
                objSqlCommand.Connection = objConexaoBD;

                objSqlCommand.Parameters.Add("CodLogin", MySqlDbType.Int32).Value = objExcluirLogSenhaDTO.CodLogin;
                objConexaoBD.Open();
                int ExcluirLogSenha = objSqlCommand.ExecuteNonQuery();

                return ExcluirLogSenha;
            }
        }

        //Carrega o login de acordo com o cliente selecionado na tabela LoginSenha nos campos CodLogin, CodCliente, Orgao, Login, Senha, Obs
        public IList<classeLoginSenhaDTO> CarregaGrid(classeLoginSenhaDTO objProcLogSenhaDTO)
        {
            using (MySqlConnection objConexaoBD = new MySqlConnection())
            {
                objConexaoBD.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;
                MySqlCommand objSqlCommand = new MySqlCommand();
                objSqlCommand.CommandType = System.Data.CommandType.Text;
                // AES_DECRYPT returns bytes or NULL, and CAST as CHAR turns them into a text
                // column named Senha. With a different key the decrypt usually yields NULL rather
                // than an error. Only logins of the given CodCliente are listed, sorted by Orgao.
                objSqlCommand.CommandText = "SELECT CodLogin, CodCliente, Orgao, Login, CAST(AES_DECRYPT(Senha, @Chave)as CHAR) as Senha, Obs FROM LoginSenha WHERE CodCliente=@CodCliente order by Orgao ASC";
                objSqlCommand.Connection = objConexaoBD;
                objSqlCommand.Parameters.Add("Chave", MySqlDbType.VarChar).Value = camadaDados.Properties.Settings.Default.ChaveLoginSenha;
                objSqlCommand.Parameters.Add("CodCliente", MySqlDbType.Int32).Value = objProcLogSenhaDTO.CodCliente;
                MySqlDataReader objSqlDataReader;


                IList<classeLoginSenhaDTO> ListaGridLogSenha = new List<classeLoginSenhaDTO>();

                objConexaoBD.Open();
                objSqlDataReader = objSqlCommand.ExecuteReader();
                // A client with no logins yields an empty list, not null.
                if (objSqlDataReader.HasRows == true)
                {
                    while (objSqlDataReader.Read())
                    {
                        classeLoginSenhaDTO objCarregaGridLogSenhaDTO = new classeLoginSenhaDTO();
                        objCarregaGridLogSenhaDTO.CodLogin = Convert.ToInt32(objSqlDataReader["CodLogin"]);
                        objCarregaGridLogSenhaDTO.CodCliente = Convert.ToInt32(objSqlDataReader["CodCliente"]);
                        objCarregaGridLogSenhaDTO.Orgao = Convert.ToString(objSqlDataReader["Orgao"]);
                        objCarregaGridLogSenhaDTO.Login = Convert.ToString(objSqlDataReader["Login"]);
                        // A NULL Senha from a failed decrypt arrives as DBNull and becomes an
                        // empty string here, so the row still loads.
                        objCarregaGridLogSenhaDTO.Senha = Convert.ToString(objSqlDataReader["Senha"]);
                        objCarregaGridLogSenhaDTO.Obs = Convert.ToString(objSqlDataReader["Obs"]);
                        ListaGridLogSenha.Add(objCarregaGridLogSenhaDTO);
                    }
                }

                return ListaGridLogSenha;
            }
        }

        //Carrega os logins cadastrados na tabela LoginSenha em conjunto com o nome do cliente da tabela Cliente nos campos CodLogin, CodCliente, Orgao, Login, Senha, Obs e Nome
        public IList<classeLoginSenhaDTO> RelCodSenha(classeLoginSenhaDTO objRelLogSenhaDTO)
        {
            using (MySqlConnection objConexaoBD = new MySqlConnection())
            {
                objConexaoBD.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;
                MySqlCommand objSqlCommand = new MySqlCommand();
                objSqlCommand.CommandType = System.Data.CommandType.Text;
                // Lists the logins of every client at once. The INNER JOIN leaves out any login
                // whose CodCliente has no matching Cliente row, and rows are sorted A to Z by the
                // client's Nome.
                objSqlCommand.CommandText = "SELECT LoginSenha.CodLogin, LoginSenha.CodCliente, LoginSenha.Orgao, LoginSenha.Login, CAST(AES_DECRYPT(LoginSenha.Senha, @Chave)as CHAR) as Senha, LoginSenha.Obs, Cliente.Nome FROM LoginSenha INNER JOIN Cliente ON LoginSenha.CodCliente=Cliente.CodCliente order by Cliente.Nome ASC";
                objSqlCommand.Connection = objConexaoBD;
                objSqlCommand.Parameters.Add("Chave", MySqlDbType.VarChar).Value = camadaDados.Properties.Settings.Default.ChaveLoginSenha;
                MySqlDataReader objSqlDataReader;


                IList<classeLoginSenhaDTO> ListaGridLogSenha = new List<classeLoginSenhaDTO>();

                objConexaoBD.Open();
                objSqlDataReader = objSqlCommand.ExecuteReader();
                if (objSqlDataReader.HasRows == true)
                {
                    while (objSqlDataReader.Read())
                    {
                        classeLoginSenhaDTO objCarregaGridLogSenhaDTO = new classeLoginSenhaDTO();
                        objCarregaGridLogSenhaDTO.CodLogin = Convert.ToInt32(objSqlDataReader["CodLogin"]);
                        objCarregaGridLogSenhaDTO.CodCliente = Convert.ToInt32(objSqlDataReader["CodCliente"]);
                        objCarregaGridLogSenhaDTO.Orgao = Convert.ToString(objSqlDataReader["Orgao"]);
                        objCarregaGridLogSenhaDTO.Login = Convert.ToString(objSqlDataReader["Login"]);
                        objCarregaGridLogSenhaDTO.Senha = Convert.ToString(objSqlDataReader["Senha"]);
                        objCarregaGridLogSenhaDTO.Obs = Convert.ToString(objSqlDataReader["Obs"]);
                        // Nome is Cliente.Nome from the join, the only column here that does not
                        // come from LoginSenha.
                        objCarregaGridLogSenhaDTO.NomeCliente = Convert.ToString(objSqlDataReader["Nome"]);
                        ListaGridLogSenha.Add(objCarregaGridLogSenhaDTO);
                    }
                }

                return ListaGridLogSenha;
            }
        }
    }
    
}
