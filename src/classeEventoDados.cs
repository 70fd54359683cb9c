/*
 * Reads and writes rows of the Evento table through MySQL, one method per statement. Each method
 * opens its own connection from the StringConexao setting inside a using block, runs one
 * parameterized command and closes the connection before returning, so calls share no state and
 * can come in any order. Read methods copy each row into a new classeEventoDTO, or into a DateTime
 * for the calendar dates, and return a list that is empty rather than null when nothing matches.
 * Write methods return the row count reported by ExecuteNonQuery.
 */
using camadaDTO;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;

namespace camadaDados
{
    /// <summary>
    /// Has no fields; every method builds its own connection and command, so one instance can serve
    /// any number of calls.
    /// </summary>
    public class classeEventoDados
    {
        //Carrega os eventos cadastrados no banco de dados por ordem do campo Data
        public IList<classeEventoDTO> CarregarGrid()
        {
            // Disposing the connection at the end of the using block closes it, and the reader
            // with it, after the list has already been filled.
            using (MySqlConnection objConexaoBD = new MySqlConnection())
            {
                objConexaoBD.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;
                MySqlCommand objSqlCommand = new MySqlCommand();
                objSqlCommand.CommandType = System.Data.CommandType.Text;
                objSqlCommand.CommandText = "SELECT * FROM Evento WHERE Data >= @dataAtual order by Data ASC";
                objSqlCommand.Connection = objConexaoBD;
                // The date is sent as text in yyyy-MM-dd form, and MySQL converts it to compare
                // with Data. With >= today's events stay in the list and earlier days drop out;
                // the time of day plays no part in the filter.
                objSqlCommand.Parameters.Add("dataAtual", MySqlDbType.VarChar).Value = System.DateTime.Today.ToString("yyyy-MM-dd");
                MySqlDataReader objSqlDataReader;

                IList<classeEventoDTO> ListaGridEvento = new List<classeEventoDTO>();

                objConexaoBD.Open();
                objSqlDataReader = objSqlCommand.ExecuteReader();
                // When the query finds no rows the loop is skipped and the empty list is returned.
                if (objSqlDataReader.HasRows == true)
                {
                    while (objSqlDataReader.Read())
                    {
                        classeEventoDTO objCarregarGridEventoDTO = new classeEventoDTO();
                        // Convert.ToInt32 and Convert.ToDateTime throw on a NULL column, while
                        // Convert.ToString turns NULL into an empty string. A row with no Nome or
                        // Descricao still loads, but one with no Data or Hora stops the whole
                        // read.
                        objCarregarGridEventoDTO.CodEvento = Convert.ToInt32(objSqlDataReader["CodEvento"]);
                        objCarregarGridEventoDTO.DataEvento = Convert.ToDateTime(objSqlDataReader["Data"]);
                        objCarregarGridEventoDTO.HoraEvento = Convert.ToDateTime(objSqlDataReader["Hora"]);
                        objCarregarGridEventoDTO.NomeColaborador = Convert.ToString(objSqlDataReader["Nome"]);
                        objCarregarGridEventoDTO.DescricaoEvento = Convert.ToString(objSqlDataReader["Descricao"]);
                        ListaGridEvento.Add(objCarregarGridEventoDTO);
                    }
                }


                return ListaGridEvento;
            }
        }
        //Carrega os eventos cadastrados no banco de dados de acordo com a data selecionada no calendário
        public IList<classeEventoDTO> CarregarGridCalendario(classeEventoDTO objCarregarEventoDTO)
        {
            using (MySqlConnection objConexaoBD = new MySqlConnection())
            {
                objConexaoBD.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;
                MySqlCommand objSqlCommand = new MySqlCommand();
                objSqlCommand.CommandType = System.Data.CommandType.Text;
                objSqlCommand.CommandText = "SELECT * FROM Evento WHERE Data =@dataCalendario order by Data ASC";
                objSqlCommand.Connection = objConexaoBD;
                // Only the date part of DataEvento is formatted, so the filter matches the picked
                // day whatever time the DTO carries. No other field of the DTO is read.
                objSqlCommand.Parameters.Add("dataCalendario", MySqlDbType.VarChar).Value = Convert.ToDateTime(objCarregarEventoDTO.DataEvento).ToString("yyyy-MM-dd");
                MySqlDataReader objSqlDataReader;

                IList<classeEventoDTO> ListaGridEvento = new List<classeEventoDTO>();

                objConexaoBD.Open();
                objSqlDataReader = objSqlCommand.ExecuteReader();
                if (objSqlDataReader.HasRows == true)
                {
                    while (objSqlDataReader.Read())
                    {
                        classeEventoDTO objCarregarGridEventoDTO = new classeEventoDTO();
                        objCarregarGridEventoDTO.CodEvento = Convert.ToInt32(objSqlDataReader["CodEvento"]);
                        objCarregarGridEventoDTO.DataEvento = Convert.ToDateTime(objSqlDataReader["Data"]);
                        objCarregarGridEventoDTO.HoraEvento = Convert.ToDateTime(objSqlDataReader["Hora"]);
                        objCarregarGridEventoDTO.NomeColaborador = Convert.ToString(objSqlDataReader["Nome"]);
                        objCarregarGridEventoDTO.DescricaoEvento = Convert.ToString(objSqlDataReader["Descricao"]);
                        ListaGridEvento.Add(objCarregarGridEventoDTO);
                    }
                }


                return ListaGridEvento;
            }
        }
        //Carrega a coluna Data dos eventos cadastrados no banco de dados
        public IList<System.DateTime> NegritarCalendario()
        {
            using (MySqlConnection objConexaoBD = new MySqlConnection())
            {
                objConexaoBD.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;
                MySqlCommand objSqlCommand = new MySqlCommand();
                objSqlCommand.CommandType = System.Data.CommandType.Text;
                // No WHERE clause, so past and future dates all come back. A day with several
                // events appears once per event; for example, three events on one day put that
                // date in the list three times.
                objSqlCommand.CommandText = "SELECT Data FROM Evento";
                objSqlCommand.Connection = objConexaoBD;
                MySqlDataReader objSqlDataReader;

                IList<System.DateTime> ListaDatasNegritar = new List<DateTime>();

                objConexaoBD.Open();
                objSqlDataReader = objSqlCommand.ExecuteReader();
                if (objSqlDataReader.HasRows == true)
                {
                    while (objSqlDataReader.Read())
                    {
                        ListaDatasNegritar.Add(Convert.ToDateTime(objSqlDataReader["Data"]));
                    }
                }

                return ListaDatasNegritar;
            }
        }
        //Carrega os dados que possuem a data atual das colunas Data, Hora, Nome, Descricao da tabela Evento
        public IList<classeEventoDTO> CarregarGridDia()
        {
            using (MySqlConnection objConexaoBD = new MySqlConnection())
            {
                objConexaoBD.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;
                MySqlCommand objSqlCommand = new MySqlCommand();
                objSqlCommand.CommandType = System.Data.CommandType.Text;
                // Matches only today's date and also sorts by Hora, so the day's events come out
                // in time order.
                objSqlCommand.CommandText = "SELECT * FROM Evento WHERE Data = @dataAtual order by Data, Hora ASC";
                objSqlCommand.Connection = objConexaoBD;
                objSqlCommand.Parameters.Add("dataAtual", MySqlDbType.VarChar).Value = System.DateTime.Today.ToString("yyyy-MM-dd");
                MySqlDataReader objSqlDataReader;

                IList<classeEventoDTO> ListaGridEvento = new List<classeEventoDTO>();

                objConexaoBD.Open();
                objSqlDataReader = objSqlCommand.ExecuteReader();
                if (objSqlDataReader.HasRows == true)
                {
                    while (objSqlDataReader.Read())
                    {
                        classeEventoDTO objCarregarGridEventoDTO = new classeEventoDTO();
                        objCarregarGridEventoDTO.CodEvento = Convert.ToInt32(objSqlDataReader["CodEvento"]);
                        objCarregarGridEventoDTO.DataEvento = Convert.ToDateTime(objSqlDataReader["Data"]);
                        objCarregarGridEventoDTO.HoraEvento = Convert.ToDateTime(objSqlDataReader["Hora"]);
                        objCarregarGridEventoDTO.NomeColaborador = Convert.ToString(objSqlDataReader["Nome"]);
                        objCarregarGridEventoDTO.DescricaoEvento = Convert.ToString(objSqlDataReader["Descricao"]);
                        ListaGridEvento.Add(objCarregarGridEventoDTO);
                    }
                }


                return ListaGridEvento;
            }
        }
        //Carrega o evento escolhido de acordo com o nome do colaborador
        public IList<classeEventoDTO> ProcurarEvento(classeEventoDTO objProcurarEventoDTO)
        {
            using (MySqlConnection objConexaoBD = new MySqlConnection())
            {
                objConexaoBD.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;
                MySqlCommand objSqlCommand = new MySqlCommand();
                objSqlCommand.CommandType = System.Data.CommandType.Text;
                // MySQL joins the adjacent quoted strings '%', the parameter text and '%' into one
                // pattern, so the typed name matches anywhere in Nome. For example, "ana" finds a
                // Nome that holds it in the middle. A % or _ typed by the user also acts as a
                // wildcard. Results are sorted by Nome from Z to A.
                objSqlCommand.CommandText = "SELECT * FROM Evento WHERE Nome LIKE '%' @Nome '%' order by Nome DESC";
                objSqlCommand.Connection = objConexaoBD;
                objSqlCommand.Parameters.Add("Nome", MySqlDbType.VarChar).Value = objProcurarEventoDTO.NomeColaborador;
                MySqlDataReader objSqlDataReader;


                IList<classeEventoDTO> ListaGridProcurarEvento = new List<classeEventoDTO>();

                objConexaoBD.Open();
                objSqlDataReader = objSqlCommand.ExecuteReader();
                if (objSqlDataReader.HasRows == true)
                {
                    while (objSqlDataReader.Read())
                    {
                        classeEventoDTO objCarregarGridProcurarEventoDTO = new classeEventoDTO();
                        objCarregarGridProcurarEventoDTO.CodEvento = Convert.ToInt32(objSqlDataReader["CodEvento"]);
                        objCarregarGridProcurarEventoDTO.DataEvento = Convert.ToDateTime(objSqlDataReader["Data"]);
                        objCarregarGridProcurarEventoDTO.HoraEvento = Convert.ToDateTime(objSqlDataReader["Hora"]);
                        objCarregarGridProcurarEventoDTO.NomeColaborador = Convert.ToString(objSqlDataReader["Nome"]);
                        objCarregarGridProcurarEventoDTO.DescricaoEvento = Convert.ToString(objSqlDataReader["Descricao"]);
                        ListaGridProcurarEvento.Add(objCarregarGridProcurarEventoDTO);
                    }
                }

                return ListaGridProcurarEvento;
            }
        }
        //Insere evento na tabela Evento de acordo com os campos preenchidos na tela
        public int IncluirEvento(classeEventoDTO objIncluirEventoDTO)
        {
            using (MySqlConnection objConexaoBD = new MySqlConnection())
            {
                objConexaoBD.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;
                MySqlCommand objSqlCommand = new MySqlCommand();
                objSqlCommand.CommandType = System.Data.CommandType.Text;
                // CodEvento is sent as the literal 0, so the DTO's own code is not used here. With
                // an AUTO_INCREMENT key under MySQL's default SQL mode, that makes the server
                // assign the next code.
                objSqlCommand.CommandText = "INSERT INTO Evento(CodEvento, Data, Hora, Nome, Descricao) VALUES(0, @Data, @Hora, @Nome, @Descricao)";
                objSqlCommand.Connection = objConexaoBD;

                // Data and Hora are both sent as DateTime values; the column types decide which
                // part of each value is kept.
                objSqlCommand.Parameters.Add("Data", MySqlDbType.DateTime).Value = objIncluirEventoDTO.DataEvento;
                objSqlCommand.Parameters.Add("Hora", MySqlDbType.DateTime).Value = objIncluirEventoDTO.HoraEvento;
                objSqlCommand.Parameters.Add("Nome", MySqlDbType.VarChar).Value = objIncluirEventoDTO.NomeColaborador;
                objSqlCommand.Parameters.Add("Descricao", MySqlDbType.VarChar).Value = objIncluirEventoDTO.DescricaoEvento;

                objConexaoBD.Open();
                // Returns the number of rows inserted, which is 1 on success; a server error
                // throws an exception instead of returning 0.
                int IncluirEvento = objSqlCommand.ExecuteNonQuery();

                return IncluirEvento;
            }
        }
        //Carrega o evento caso os dados passados estejam corretos e atualiza o evento na tabela Evento de acordo com os campos alterados e preenchidos na tela
        public int AlterarEvento(classeEventoDTO objAlterarEventoDTO)
        {
            using (MySqlConnection objConexaoBD = new MySqlConnection())
            {
                objConexaoBD.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;
                MySqlCommand objSqlCommand = new MySqlCommand();
                objSqlCommand.CommandType = System.Data.CommandType.Text;
                // CodEvento is written with the same value it is matched on, so the key never
                // changes. Every other column is overwritten from the DTO, so the DTO must carry
                // all fields, not only the edited ones.
                objSqlCommand.CommandText = "UPDATE Evento SET CodEvento=@CodEvento, Data=@Data, Hora=@Hora, Nome=@Nome, Descricao=@Descricao WHERE CodEvento=@CodEvento";
                objSqlCommand.Connection = objConexaoBD;
                objSqlCommand.Parameters.Add("CodEvento", MySqlDbType.Int32).Value = objAlterarEventoDTO.CodEvento;
                objSqlCommand.Parameters.Add("Data", MySqlDbType.DateTime).Value = objAlterarEventoDTO.DataEvento;
                objSqlCommand.Parameters.Add("Hora", MySqlDbType.DateTime).Value = objAlterarEventoDTO.HoraEvento;
                objSqlCommand.Parameters.Add("Nome", MySqlDbType.VarChar).Value = objAlterarEventoDTO.NomeColaborador;
                objSqlCommand.Parameters.Add("Descricao", MySqlDbType.VarChar).Value = objAlterarEventoDTO.DescricaoEvento;

                objConexaoBD.Open();
                // A result of 0 means no row had that CodEvento.
                int AlterarEvento = objSqlCommand.ExecuteNonQuery();

                return AlterarEvento;
            }
        }
        //Carrega o evento caso os dados passados estejam corretos e excluir o evento escolhido na tela da tabela Evento
        public int ExcluirEvento(classeEventoDTO objExcluirEventoDTO)
        {
            using (MySqlConnection objConexaoBD = new MySqlConnection())
            {
                objConexaoBD.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;
                MySqlCommand objSqlCommand = new MySqlCommand();
                objSqlCommand.CommandType = System.Data.CommandType.Text;
                // Only CodEvento is read from the DTO.
                objSqlCommand.CommandText = "DELETE FROM Evento WHERE CodEvento=@CodEvento";
                objSqlCommand.Connection = objConexaoBD;
                objSqlCommand.Parameters.Add("CodEvento", MySqlDbType.Int32).Value = objExcluirEventoDTO.CodEvento;
                objConexaoBD.Open();
                // Returns the number of rows removed, which is 0 when the code is not found.
                int ExcluirEvento = objSqlCommand.ExecuteNonQuery();

                return ExcluirEvento;
            }
        }
    }
}
