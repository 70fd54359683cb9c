/*
 * Loads the office data from the Escritorio table into the static fields of sessaoSistemaDTO, and
 * reports an empty table by clearing NomeEscritorio and CnpjEscritorio on the DTO passed in, which
 * is then returned.
 */
namespace camadaDados
{
    using System;
    using camadaDTO;
    using MySql.Data.MySqlClient;
    using System.Data;

    public class classeEscritorioDados
    {
        //metodo validar escritorio por banco de dados
        public classeEscritorioDTO ValidarEscritorio(classeEscritorioDTO objValidarEscritorioDTO)
        {
            using (MySqlConnection objConexaoBanco = new MySqlConnection())
            {
                objConexaoBanco.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                var objComandoBanco = new MySqlCommand();
                objComandoBanco.CommandType = CommandType.Text;
                objComandoBanco.CommandText = "SELECT * FROM Escritorio";
                objComandoBanco.Connection = objConexaoBanco;

                //LISTAR O ESCRITORIO CADASTRADO NO SISTEMA
                objConexaoBanco.Open();
                MySqlDataReader leitor = objComandoBanco.ExecuteReader();
                if (leitor.HasRows)
                {
                    // Every row overwrites the same static fields, so with several rows the values
                    // left are those of the last row read; with no ORDER BY, the SQL does not fix
                    // which row that is.
                    while (leitor.Read())
                    {
                        classeEscritorioDTO objEscritorioDTO = new classeEscritorioDTO();
                        sessaoSistemaDTO.NomeEscritorio = Convert.ToString(leitor["Nome"]);
                        sessaoSistemaDTO.CnpjEscritorio = Convert.ToString(leitor["Cnpj_Cpf"]);
                        // Convert.ToDateTime throws on a NULL DataExpiracao.
                        sessaoSistemaDTO.DataExpiracao = Convert.ToDateTime(leitor["DataExpiracao"]);
                        sessaoSistemaDTO.StatusEscritorio = Convert.ToString(leitor["Status"]);
                    }
                }
                else
                {
                    // Only the argument is cleared here; values already stored in sessaoSistemaDTO
                    // stay as they were.
                    objValidarEscritorioDTO.NomeEscritorio = null;
                    objValidarEscritorioDTO.CnpjEscritorio = null;
                }

                return objValidarEscritorioDTO;
            }
        }
    }
}
