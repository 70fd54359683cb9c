using System;
using System.Collections.Generic;

using MySql.Data.MySqlClient;
using camadaDTO;

namespace camadaDados
{
    /// <summary>
    /// Data access for the Tarefa table. Each method builds its own connection from the
    /// StringConexao setting, runs one parameterized command and maps the result. The `using` block
    /// closes the connection when the method returns or throws. IncluirTarefa, CarregarGrid and
    /// CarregarGridaRealizar read the user name and group from the static sessaoSistemaDTO, so that
    /// session state must be filled in before they are called.
    /// </summary>
    public class classeTarefaDados
    {

        /// <summary>
        /// Inserts one task and returns the affected-row count from ExecuteNonQuery, which is 1
        /// when the row is written. CodTarefa is sent as the literal 0. If that column is
        /// AUTO_INCREMENT, MySQL assigns the next number for 0 unless the server runs with
        /// NO_AUTO_VALUE_ON_ZERO. Otherwise every insert would try to reuse code 0.
        /// </summary>
        public int IncluirTarefa(classeTarefaDTO objIncTarefaDTO)
        {
            using (MySqlConnection objCon = new MySqlConnection())
            {
                // A new connection is created per call, so nothing is shared between methods. The
                // setting is read each time, so a changed connection string takes effect on the
                // next call.
                objCon.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                MySqlCommand objCom = new MySqlCommand();
                objCom.CommandType = System.Data.CommandType.Text;
                objCom.CommandText = "INSERT INTO Tarefa(CodTarefa, DataSolicitacao, NomeSolicitante, CodGrupoUsuSolicitante, CodGrupoUsuSolicitado, Tarefa, Prazo, StatusSolicitado, DataConclusao, BaixaSolicitante) VALUES(0,@DataSolicitacao, @NomeSolicitante, @CodGrupoUsuSolicitante, @CodGrupoUsuSolicitado, @Tarefa, @Prazo, @StatusSolicitado, @DataConclusao, @BaixaSolicitante)";
                objCom.Connection = objCon;

                // The request date comes from the local machine clock at insert time, not from the
                // DTO, so any DataSolicitacao set by the caller is ignored.
                DateTime DataAtual = DateTime.Now;

                objCom.Parameters.Add("DataSolicitacao", MySqlDbType.Date).Value = DataAtual;
                // Requester name and requester group come from session state rather than the DTO.
                // A caller cannot insert a task on behalf of another user or group through this
                // method.
                objCom.Parameters.Add("NomeSolicitante", MySqlDbType.VarChar).Value = sessaoSistemaDTO.NomeUsu;
                objCom.Parameters.Add("CodGrupoUsuSolicitado", MySqlDbType.Int32).Value = objIncTarefaDTO.CodGrupoUsuSolicitado;
                // The requester group code is bound as VarChar, although the requested group on
                // the line above is Int32.
                objCom.Parameters.Add("CodGrupoUsuSolicitante", MySqlDbType.VarChar).Value = sessaoSistemaDTO.GrupoUsu;
                objCom.Parameters.Add("Tarefa", MySqlDbType.VarChar).Value = objIncTarefaDTO.Tarefa;
                objCom.Parameters.Add("Prazo", MySqlDbType.DateTime).Value = objIncTarefaDTO.Prazo;
                objCom.Parameters.Add("StatusSolicitado", MySqlDbType.VarChar).Value = objIncTarefaDTO.StatusSolicitado;
                // The conclusion date is handled as text here and is read back with
                // Convert.ToString in the query methods, so its format is whatever string the
                // caller supplies.
                objCom.Parameters.Add("DataConclusao", MySqlDbType.VarChar).Value = objIncTarefaDTO.DataConclusao;
                objCom.Parameters.Add("BaixaSolicitante", MySqlDbType.VarChar).Value = objIncTarefaDTO.BaixaSolicitante;

                // Parameters are matched to the @ placeholders by name, so the order of the Add
                // calls above does not have to follow the column list.
                objCon.Open();

                int retorno = objCom.ExecuteNonQuery();

                return retorno;
            }
        }

        /// <summary>
        /// Updates the editable fields of the task whose CodTarefa matches and returns the
        /// affected-row count. The result is 0 when no task has that code. Requester name,
        /// requester group and request date are not in the SET list, so they keep their inserted
        /// values.
        /// </summary>
        public int AlterarTarefa(classeTarefaDTO objAltTarefaDTO)
        {
            using (MySqlConnection objCon = new MySqlConnection())
            {
                objCon.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                MySqlCommand objCom = new MySqlCommand();
                objCom.CommandType = System.Data.CommandType.Text;
                // CodTarefa appears in both SET and WHERE and binds to the same value, so the key
                // is effectively rewritten to itself and cannot be changed by this method.
                objCom.CommandText = "UPDATE Tarefa SET CodTarefa=@CodTarefa, CodGrupoUsuSolicitado=@CodGrupoUsuSolicitado, Tarefa=@Tarefa, Prazo=@Prazo, StatusSolicitado=@StatusSolicitado, DataConclusao=@DataConclusao, BaixaSolicitante=@BaixaSolicitante WHERE CodTarefa=@CodTarefa";
                objCom.Connection = objCon;

                // This single parameter feeds both uses of @CodTarefa in the statement.
                objCom.Parameters.Add("CodTarefa", MySqlDbType.Int32).Value = objAltTarefaDTO.CodTarefa;
                objCom.Parameters.Add("CodGrupoUsuSolicitado", MySqlDbType.Int32).Value = objAltTarefaDTO.CodGrupoUsuSolicitado;
                objCom.Parameters.Add("Tarefa", MySqlDbType.VarChar).Value = objAltTarefaDTO.Tarefa;
                objCom.Parameters.Add("Prazo", MySqlDbType.DateTime).Value = objAltTarefaDTO.Prazo;
                objCom.Parameters.Add("StatusSolicitado", MySqlDbType.VarChar).Value = objAltTarefaDTO.StatusSolicitado;
                objCom.Parameters.Add("DataConclusao", MySqlDbType.VarChar).Value = objAltTarefaDTO.DataConclusao;
                objCom.Parameters.Add("BaixaSolicitante", MySqlDbType.VarChar).Value = objAltTarefaDTO.BaixaSolicitante;

                objCon.Open();

                int retorno = objCom.ExecuteNonQuery();

                return retorno;
            }
        }

        /// <summary>
        /// Deletes by CodTarefa only; every other DTO field is ignored. Returns the number of rows
        /// removed: 1 for an existing task, 0 for an unknown code.
        /// </summary>
        public int ExcluirTarefa(classeTarefaDTO objExcTarefaDTO)
        {
            using (MySqlConnection objCon = new MySqlConnection())
            {
                objCon.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                MySqlCommand objCom = new MySqlCommand();

                objCom.CommandType = System.Data.CommandType.Text;
                objCom.CommandText = "DELETE FROM Tarefa WHERE CodTarefa=@CodTarefa";
                objCom.Connection = objCon;

                objCom.Parameters.Add("CodTarefa", MySqlDbType.Int32).Value = objExcTarefaDTO.CodTarefa;

                objCon.Open();

                int retorno = objCom.ExecuteNonQuery();

                return retorno;
            }
       }

        /// <summary>
        /// Searches all tasks whose requested group name contains the DTO's GrupoSolicitado text.
        /// Results are sorted by group name and are not limited to the session user's group. The
        /// inner join drops any task whose requested group code has no GrupoUsuario row.
        /// </summary>
        public IList<classeTarefaDTO> ProcurarTarefa(classeTarefaDTO objProcTarefaDTO)
        {
            using (MySqlConnection objCon = new MySqlConnection())
            {
                objCon.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                MySqlCommand objCom = new MySqlCommand();

                objCom.CommandType = System.Data.CommandType.Text;
                // The client substitutes the parameter as a quoted literal, and MySQL concatenates
                // adjacent string literals, so `'%' @GrupoSolicitado '%'` becomes a
                // contains-pattern. For example, "fin" gives '%fin%' and matches a group named
                // "Financeiro". An empty search string gives '%%' and matches every group.
                objCom.CommandText = "SELECT Tarefa.CodTarefa, Tarefa.CodGrupoUsuSolicitado, Tarefa.CodGrupoUsuSolicitante, Tarefa.DataSolicitacao, Tarefa.NomeSolicitante, Tarefa.Tarefa, Tarefa.Prazo, Tarefa.StatusSolicitado, Tarefa.DataConclusao, Tarefa.Baixasolicitante, GrupoUsuario.NomeGrupoUsu FROM Tarefa INNER JOIN GrupoUsuario ON Tarefa.CodGrupoUsuSolicitado = GrupoUsuario.CodGrupoUsu WHERE GrupoUsuario.NomeGrupoUsu LIKE '%' @GrupoSolicitado '%' order by GrupoUsuario.NomeGrupoUsu ASC";
                objCom.Connection = objCon;

                objCom.Parameters.Add("CodGrupoUsuSolicitado", MySqlDbType.VarChar).Value = sessaoSistemaDTO.GrupoUsu;
                // GrupoSolicitado is the only placeholder in this query's text.
                objCom.Parameters.Add("GrupoSolicitado", MySqlDbType.VarChar).Value = objProcTarefaDTO.GrupoSolicitado;


                MySqlDataReader objDr;
                IList<classeTarefaDTO> retorno = new List<classeTarefaDTO>();

                objCon.Open();

                objDr = objCom.ExecuteReader();

                // When the query returns no rows, the loop is skipped and an empty list is
                // returned, never null.
                if (objDr.HasRows)
                {
                    while (objDr.Read())
                    {
                        classeTarefaDTO objClasseTarefaDTOLista = new classeTarefaDTO();
                        // Convert.ToInt32 and Convert.ToDateTime throw on a database NULL, so a
                        // NULL code, request date or deadline aborts the whole read.
                        // Convert.ToString turns a NULL text column into an empty string.
                        objClasseTarefaDTOLista.CodTarefa = Convert.ToInt32(objDr["CodTarefa"]);
                        objClasseTarefaDTOLista.DataSolicitacao = Convert.ToDateTime(objDr["DataSolicitacao"]);
                        // GrupoSolicitado is filled with the joined group name, not a code. The
                        // numeric requested group is stored separately in CodGrupoUsuSolicitado
                        // below.
                        objClasseTarefaDTOLista.GrupoSolicitado = Convert.ToString(objDr["NomeGrupoUsu"]);
                        objClasseTarefaDTOLista.NomeSolicitante = Convert.ToString(objDr["NomeSolicitante"]);
                        objClasseTarefaDTOLista.Tarefa = Convert.ToString(objDr["Tarefa"]);
                        objClasseTarefaDTOLista.Prazo = Convert.ToDateTime(objDr["Prazo"]);
                        objClasseTarefaDTOLista.StatusSolicitado = Convert.ToString(objDr["StatusSolicitado"]);
                        objClasseTarefaDTOLista.DataConclusao = Convert.ToString(objDr["DataConclusao"]);
                        objClasseTarefaDTOLista.BaixaSolicitante = Convert.ToString(objDr["BaixaSolicitante"]);
                        objClasseTarefaDTOLista.CodGrupoUsuSolicitante = Convert.ToInt32(objDr["CodGrupoUsuSolicitante"]);
                        objClasseTarefaDTOLista.CodGrupoUsuSolicitado = Convert.ToInt32(objDr["CodGrupoUsuSolicitado"]);

                        retorno.Add(objClasseTarefaDTOLista);
                    }
                }
                return retorno;
            }
        }

        /// <summary>
        /// Lists the tasks the session group has requested that the requester has not yet closed,
        /// earliest deadline first. The rows are mapped into the same DTO shape that ProcurarTarefa
        /// produces.
        /// </summary>
        public IList<classeTarefaDTO> CarregarGrid()
        {
            using (MySqlConnection objCon = new MySqlConnection())
            {
                objCon.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                MySqlCommand objCom = new MySqlCommand();

                objCom.CommandType = System.Data.CommandType.Text;
                // `BaixaSolicitante != 'Sim'` is a case-sensitive text comparison only as far as
                // the column collation makes it one. Rows where BaixaSolicitante is NULL are also
                // left out, because NULL != 'Sim' is not true in SQL.
                objCom.CommandText = "SELECT Tarefa.CodTarefa, Tarefa.CodGrupoUsuSolicitado, Tarefa.CodGrupoUsuSolicitante, Tarefa.DataSolicitacao, Tarefa.NomeSolicitante, Tarefa.Tarefa, Tarefa.Prazo, Tarefa.StatusSolicitado, Tarefa.DataConclusao, Tarefa.Baixasolicitante, GrupoUsuario.NomeGrupoUsu FROM Tarefa INNER JOIN GrupoUsuario ON Tarefa.CodGrupoUsuSolicitado = GrupoUsuario.CodGrupoUsu WHERE CodGrupoUsuSolicitante=@CodGrupoUsuSolicitante AND BaixaSolicitante!='Sim' order by Prazo ASC";
                objCom.Connection = objCon;
                               
                // The filter value is the session group, so two users of the same group see the
                // same list.
                objCom.Parameters.Add("CodGrupoUsuSolicitante", MySqlDbType.VarChar).Value = sessaoSistemaDTO.GrupoUsu;

                MySqlDataReader objDr;
                IList<classeTarefaDTO> retorno = new List<classeTarefaDTO>();

                objCon.Open();

                objDr = objCom.ExecuteReader();

                // With no matching rows, an empty list is returned.
                if (objDr.HasRows)
                {
                    while (objDr.Read())
                    {
                        classeTarefaDTO objClasseTarefaDTOLista = new classeTarefaDTO();
                        // The NULL rules of the search method apply here as well: NULL dates or
                        // codes throw, and NULL text becomes an empty string.
                        objClasseTarefaDTOLista.CodTarefa = Convert.ToInt32(objDr["CodTarefa"]);
                        objClasseTarefaDTOLista.DataSolicitacao = Convert.ToDateTime(objDr["DataSolicitacao"]);
                        objClasseTarefaDTOLista.NomeSolicitante = Convert.ToString(objDr["NomeSolicitante"]);
                        objClasseTarefaDTOLista.GrupoSolicitado = Convert.ToString(objDr["NomeGrupoUsu"]);
                        objClasseTarefaDTOLista.Tarefa = Convert.ToString(objDr["Tarefa"]);
                        objClasseTarefaDTOLista.Prazo = Convert.ToDateTime(objDr["Prazo"]);
                        objClasseTarefaDTOLista.StatusSolicitado = Convert.ToString(objDr["StatusSolicitado"]);
                        objClasseTarefaDTOLista.DataConclusao = Convert.ToString(objDr["DataConclusao"]);
                        objClasseTarefaDTOLista.BaixaSolicitante = Convert.ToString(objDr["BaixaSolicitante"]);
                        objClasseTarefaDTOLista.CodGrupoUsuSolicitante = Convert.ToInt32(objDr["CodGrupoUsuSolicitante"]);
                        objClasseTarefaDTOLista.CodGrupoUsuSolicitado = Convert.ToInt32(objDr["CodGrupoUsuSolicitado"]);
                        
                        retorno.Add(objClasseTarefaDTOLista);
                    }
                }
                return retorno;
            }
        }

        /// <summary>
        /// Lists the open tasks assigned to the session group, the mirror of CarregarGrid, which
        /// lists tasks requested by that group. The same not-closed filter applies, and rows are
        /// ordered by deadline ascending.
        /// </summary>
        public IList<classeTarefaDTO> CarregarGridaRealizar()
        {
            using (MySqlConnection objCon = new MySqlConnection())
            {
                objCon.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                MySqlCommand objCom = new MySqlCommand();

                objCom.CommandType = System.Data.CommandType.Text;
                // The unqualified CodGrupoUsuSolicitado in WHERE resolves to Tarefa, because the
                // GrupoUsuario key is named CodGrupoUsu. Qualifying it would only be needed if the
                // joined table gained a column with the same name.
                objCom.CommandText = "SELECT Tarefa.CodTarefa, Tarefa.CodGrupoUsuSolicitante, Tarefa.CodGrupoUsuSolicitado, Tarefa.DataSolicitacao, Tarefa.NomeSolicitante, Tarefa.Tarefa, Tarefa.Prazo, Tarefa.StatusSolicitado, Tarefa.DataConclusao, Tarefa.Baixasolicitante, GrupoUsuario.NomeGrupoUsu FROM Tarefa INNER JOIN GrupoUsuario ON Tarefa.CodGrupoUsuSolicitado = GrupoUsuario.CodGrupoUsu  WHERE CodGrupoUsuSolicitado=@CodGrupoUsuSolicitado AND BaixaSolicitante!='Sim' order by Prazo ASC";
                objCom.Connection = objCon;

                // The session group is compared with the requested group here, whereas
                // CarregarGrid compares it with the requester group.
                objCom.Parameters.Add("CodGrupoUsuSolicitado", MySqlDbType.VarChar).Value = sessaoSistemaDTO.GrupoUsu;

                MySqlDataReader objDr;
                IList<classeTarefaDTO> retorno = new List<classeTarefaDTO>();

                objCon.Open();

                objDr = objCom.ExecuteReader();

                // No rows yields an empty list that callers can bind directly.
                if (objDr.HasRows)
                {
                    while (objDr.Read())
                    {
                        classeTarefaDTO objClasseTarefaDTOLista = new classeTarefaDTO();
                        objClasseTarefaDTOLista.CodTarefa = Convert.ToInt32(objDr["CodTarefa"]);
                        objClasseTarefaDTOLista.DataSolicitacao = Convert.ToDateTime(objDr["DataSolicitacao"]);
                        objClasseTarefaDTOLista.NomeSolicitante = Convert.ToString(objDr["NomeSolicitante"]);
                        objClasseTarefaDTOLista.GrupoSolicitado = Convert.ToString(objDr["NomeGrupoUsu"]);
                        objClasseTarefaDTOLista.Tarefa = Convert.ToString(objDr["Tarefa"]);
                        objClasseTarefaDTOLista.Prazo = Convert.ToDateTime(objDr["Prazo"]);
                        objClasseTarefaDTOLista.StatusSolicitado = Convert.ToString(objDr["StatusSolicitado"]);
                        objClasseTarefaDTOLista.DataConclusao = Convert.ToString(objDr["DataConclusao"]);
                        objClasseTarefaDTOLista.BaixaSolicitante = Convert.ToString(objDr["BaixaSolicitante"]);
                        // The requested and requester codes are read in the opposite order to the
                        // other methods, which has no effect since each property is assigned by
                        // column name.
                        objClasseTarefaDTOLista.CodGrupoUsuSolicitado = Convert.ToInt32(objDr["CodGrupoUsuSolicitado"]);
                        objClasseTarefaDTOLista.CodGrupoUsuSolicitante = Convert.ToInt32(objDr["CodGrupoUsuSolicitante"]);

                        retorno.Add(objClasseTarefaDTOLista);
                    }
                }
                return retorno;
            }
        }



    }
}
