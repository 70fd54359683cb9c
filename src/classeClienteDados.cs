/*
 * Reads and writes rows of the MySQL Cliente table, moving each row to and from a
 * classeClienteDTO. Every method opens its own connection from the StringConexao setting inside a
 * using block, builds one text command, opens the connection, runs the command and returns, so no
 * state is kept between calls. The five read methods differ only in their WHERE clause. Each
 * copies the same eighteen columns into a new DTO per row, sorted by Nome. The insert and the
 * update bind the same DTO fields as parameters and return the affected row count.
 */
namespace camadaDados
{
    using System.Collections.Generic;
    using MySql.Data.MySqlClient;
    using camadaDTO;
    using System.Data;
    using System;

    /// <summary>
    /// The class has no fields, so an instance can be created per call or shared; each method
    /// stands on its own and calls none of the others.
    /// </summary>
    public class classeClienteDados
    {
        //metodo carregar grid
        public IList<classeClienteDTO> CarregarGrid(classeClienteDTO objCliente)
        {
            // The using block disposes the connection when the method returns or throws, and
            // disposing closes it. The list is filled completely before that happens, so callers
            // only ever hold plain DTOs.
            using (MySqlConnection objConexaoBanco = new MySqlConnection())
            {
                // The connection string comes from this assembly's application settings and has to
                // be set before Open is called further down.
                objConexaoBanco.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                var objComandoBanco = new MySqlCommand();
                objComandoBanco.CommandType = CommandType.Text;
                // SELECT * relies on every column name read below existing in Cliente; a renamed
                // or missing column makes the reader's indexer throw at the first row.
                objComandoBanco.CommandText = "SELECT * FROM Cliente WHERE Status=@StatusCli order by Nome ASC";
                objComandoBanco.Connection = objConexaoBanco;

                // The name given without the @ prefix still binds to @StatusCli in the SQL text.
                // The match against Status is exact: a StatusCliente of Ativo lists only rows
                // whose Status is Ativo.
                objComandoBanco.Parameters.Add("StatusCli", MySqlDbType.VarChar).Value = objCliente.StatusCliente;
                //LISTA AS PESSOAS CADASTRADA NO SISTEMA
                MySqlDataReader leitor;
                // An empty list, not null, is returned when nothing matches, so callers can bind
                // or iterate the result without a null check.
                IList<classeClienteDTO> objListaClienteDTO = new List<classeClienteDTO>();
                // Open has to come before ExecuteReader, because the command has no open
                // connection of its own.
                objConexaoBanco.Open();
                leitor = objComandoBanco.ExecuteReader();
                // HasRows only guards the loop. With an empty result Read would return false at
                // once anyway, and the empty list falls through to the return.
                if (leitor.HasRows)
                {
                    while (leitor.Read())
                    {
                        // A new DTO per row keeps list entries independent; reusing one object
                        // would leave every entry pointing at the values of the last row.
                        classeClienteDTO objClienteDTO = new classeClienteDTO();//pra cada linha no banco
                        // Convert.ToInt32 throws on a NULL CodCliente and ends the whole read. The
                        // Convert.ToString calls below turn a NULL column into an empty string
                        // instead.
                        objClienteDTO.CodCliente = Convert.ToInt32(leitor["CodCliente"]);
                        objClienteDTO.NomeCliente = Convert.ToString(leitor["Nome"]);
                        objClienteDTO.CnpjCpfCliente = Convert.ToString(leitor["Cnpj_Cpf"]);
                        objClienteDTO.StatusCliente = Convert.ToString(leitor["Status"]);
                        objClienteDTO.RuaCliente = Convert.ToString(leitor["Rua"]);
                        objClienteDTO.NumeroRuaCliente = Convert.ToString(leitor["Numero"]);
                        objClienteDTO.BairroCliente = Convert.ToString(leitor["Bairro"]);
                        objClienteDTO.CepCliente = Convert.ToString(leitor["Cep"]);
                        objClienteDTO.CidadeCliente = Convert.ToString(leitor["Cidade"]);
                        objClienteDTO.EstadoCliente = Convert.ToString(leitor["Estado"]);
                        objClienteDTO.NireCliente = Convert.ToString(leitor["Nire"]);
                        objClienteDTO.CicadCliente = Convert.ToString(leitor["Cicad"]);
                        objClienteDTO.EnqFederalCliente = Convert.ToString(leitor["EnqFederal"]);
                        objClienteDTO.NomeAdmin = Convert.ToString(leitor["NomeAdmin"]);
                        objClienteDTO.CpfAdmin = Convert.ToString(leitor["CpfAdmin"]);
                        // CodSimples is kept as text in the DTO even though RelClienteSimples
                        // compares the column with a number in SQL.
                        objClienteDTO.CodSimples = Convert.ToString(leitor["CodSimples"]);
                        objClienteDTO.ValCertPj = Convert.ToString(leitor["ValCertPj"]);
                        objClienteDTO.ValCertPf = Convert.ToString(leitor["ValCertPf"]);

                        // Rows arrive already sorted by Nome, so the list keeps that order for the
                        // caller.
                        objListaClienteDTO.Add(objClienteDTO);//adicionar cliente na lista
                    }
                }
                // The return sits inside the using, so the connection is closed only after the
                // list is complete.
                return objListaClienteDTO;
            }
        }
        //listar clientes do simples - relatorio
        public IList<classeClienteDTO> RelClienteSimples(classeClienteDTO objListaClienteSimplesDTO)
        {
            // Same connection, reader and mapping steps as CarregarGrid; only the SQL text
            // differs.
            using (MySqlConnection objConexaoBanco = new MySqlConnection())
            {
                objConexaoBanco.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                var objComandoBanco = new MySqlCommand();
                objComandoBanco.CommandType = CommandType.Text;
                // Status and the CodSimples bound are fixed in the SQL, so no parameters are added
                // here. The condition CodSimples > 1 keeps rows with 2 or more, while a row with 0
                // or 1 is left out, as is any inactive client whatever its CodSimples.
                objComandoBanco.CommandText = "SELECT * FROM Cliente WHERE Status='Ativo' AND CodSimples > 1 order by Nome ASC";
                objComandoBanco.Connection = objConexaoBanco;

                MySqlDataReader leitor;
                IList<classeClienteDTO> objListaClienteDTO = new List<classeClienteDTO>();
                objConexaoBanco.Open();
                leitor = objComandoBanco.ExecuteReader();
                // When no active row has CodSimples above 1, the empty list is returned.
                if (leitor.HasRows)
                {
                    while (leitor.Read())
                    {
                        classeClienteDTO objClienteDTO = new classeClienteDTO();
                        // A NULL CodCliente throws here just as in CarregarGrid.
                        objClienteDTO.CodCliente = Convert.ToInt32(leitor["CodCliente"]);
                        objClienteDTO.NomeCliente = Convert.ToString(leitor["Nome"]);
                        objClienteDTO.CnpjCpfCliente = Convert.ToString(leitor["Cnpj_Cpf"]);
                        objClienteDTO.StatusCliente = Convert.ToString(leitor["Status"]);
                        objClienteDTO.RuaCliente = Convert.ToString(leitor["Rua"]);
                        objClienteDTO.NumeroRuaCliente = Convert.ToString(leitor["Numero"]);
                        objClienteDTO.BairroCliente = Convert.ToString(leitor["Bairro"]);
                        objClienteDTO.CepCliente = Convert.ToString(leitor["Cep"]);
                        objClienteDTO.CidadeCliente = Convert.ToString(leitor["Cidade"]);
                        objClienteDTO.EstadoCliente = Convert.ToString(leitor["Estado"]);
                        objClienteDTO.NireCliente = Convert.ToString(leitor["Nire"]);
                        objClienteDTO.CicadCliente = Convert.ToString(leitor["Cicad"]);
                        objClienteDTO.EnqFederalCliente = Convert.ToString(leitor["EnqFederal"]);
                        objClienteDTO.NomeAdmin = Convert.ToString(leitor["NomeAdmin"]);
                        objClienteDTO.CpfAdmin = Convert.ToString(leitor["CpfAdmin"]);
                        objClienteDTO.CodSimples = Convert.ToString(leitor["CodSimples"]);
                        objClienteDTO.ValCertPj = Convert.ToString(leitor["ValCertPj"]);
                        objClienteDTO.ValCertPf = Convert.ToString(leitor["ValCertPf"]);
                        // Each DTO goes into the list in the Nome order the query set.
                        objListaClienteDTO.Add(objClienteDTO);
                    }
                }
                return objListaClienteDTO;
            }
        }
        //metodo procurar banco de dados
        public IList<classeClienteDTO> ProcurarCliente(classeClienteDTO objProcurarClienteDTO)
        {
            // Same pattern as the other read methods, but the filter is a partial match on Nome.
            using (MySqlConnection objConexaoBanco = new MySqlConnection())
            {
                objConexaoBanco.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                var objComandoBanco = new MySqlCommand();
                objComandoBanco.CommandType = CommandType.Text;
                // The parameter is placed between two '%' literals. MySQL joins adjacent quoted
                // strings, so with the value sent as a quoted string a NomeCliente of Sil becomes
                // the pattern %Sil%, which matches Silva and also Da Silva. Status is not
                // filtered, so inactive clients appear too.
                objComandoBanco.CommandText = "SELECT * FROM Cliente WHERE Nome LIKE '%' @Nome '%' order by Nome ASC";
                objComandoBanco.Connection = objConexaoBanco;

                // An empty NomeCliente gives the pattern %%, which matches every row whose Nome is
                // not NULL.
                objComandoBanco.Parameters.Add("Nome", MySqlDbType.VarChar).Value = objProcurarClienteDTO.NomeCliente;
                //LISTAR AS PESSOAS CADASTRADA NO SISTEMA
                MySqlDataReader leitor;
                // The list stays empty, not null, when no name contains the text.
                IList<classeClienteDTO> objListaProcurarClienteDTO = new List<classeClienteDTO>();
                objConexaoBanco.Open();
                leitor = objComandoBanco.ExecuteReader();
                if (leitor.HasRows)
                {
                    while (leitor.Read())
                    {
                        classeClienteDTO objClienteDTO = new classeClienteDTO();
                        // Conversions follow the same rules as in CarregarGrid: NULL text becomes
                        // an empty string, and a NULL CodCliente throws.
                        objClienteDTO.CodCliente = Convert.ToInt32(leitor["CodCliente"]);
                        objClienteDTO.NomeCliente = Convert.ToString(leitor["Nome"]);
                        objClienteDTO.CnpjCpfCliente = Convert.ToString(leitor["Cnpj_Cpf"]);
                        objClienteDTO.StatusCliente = Convert.ToString(leitor["Status"]);
                        objClienteDTO.RuaCliente = Convert.ToString(leitor["Rua"]);
                        objClienteDTO.NumeroRuaCliente = Convert.ToString(leitor["Numero"]);
                        objClienteDTO.BairroCliente = Convert.ToString(leitor["Bairro"]);
                        objClienteDTO.CepCliente = Convert.ToString(leitor["Cep"]);
                        objClienteDTO.CidadeCliente = Convert.ToString(leitor["Cidade"]);
                        objClienteDTO.EstadoCliente = Convert.ToString(leitor["Estado"]);
                        objClienteDTO.NireCliente = Convert.ToString(leitor["Nire"]);
                        objClienteDTO.CicadCliente = Convert.ToString(leitor["Cicad"]);
                        objClienteDTO.EnqFederalCliente = Convert.ToString(leitor["EnqFederal"]);
                        objClienteDTO.NomeAdmin = Convert.ToString(leitor["NomeAdmin"]);
                        objClienteDTO.CpfAdmin = Convert.ToString(leitor["CpfAdmin"]);
                        objClienteDTO.CodSimples = Convert.ToString(leitor["CodSimples"]);
                        objClienteDTO.ValCertPj = Convert.ToString(leitor["ValCertPj"]);
                        objClienteDTO.ValCertPf = Convert.ToString(leitor["ValCertPf"]);
                        //adicionar cliente na lista
                        objListaProcurarClienteDTO.Add(objClienteDTO);
                    }
                }
                // The connection closes after this return, with the list already filled.
                return objListaProcurarClienteDTO;
            }
        }
        //metodo incluirCliente
        public int IncluirCliente(classeClienteDTO objIncluirClienteDTO)
        {
            // Writes one new row; the connection is opened only after every parameter is bound.
            using (MySqlConnection objConexaoBanco = new MySqlConnection())
            {
                objConexaoBanco.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                var objComandoBanco = new MySqlCommand();
                objComandoBanco.CommandType = CommandType.Text;
                // CodCliente is sent as the literal 0, so the DTO's CodCliente plays no part in an
                // insert. The value the row ends up with depends on how the column is defined in
                // the database.
                objComandoBanco.CommandText = "INSERT INTO Cliente(CodCliente, Nome, Rua, Numero, Bairro, Cep, Cidade, Estado, Cnpj_Cpf, Nire, Cicad, EnqFederal, Status, NomeAdmin, CpfAdmin, CodSimples, ValCertPj, ValCertPf)" +
                    " VALUES(0, @Nome, @Rua, @Numero, @Bairro, @Cep, @Cidade, @Estado, @Cnpj_Cpf, @Nire, @Cicad, @EnqFederal, @status, @NomeAdmin, @CpfAdmin, @CodSimples, @ValCertPj, @ValCertpf)";
                objComandoBanco.Connection = objConexaoBanco;

                // Parameters are matched by name, not position, so the order of these Add calls
                // does not have to follow the VALUES list.
                objComandoBanco.Parameters.Add("Nome", MySqlDbType.VarChar).Value = objIncluirClienteDTO.NomeCliente;
                objComandoBanco.Parameters.Add("Rua", MySqlDbType.VarChar).Value = objIncluirClienteDTO.RuaCliente;
                objComandoBanco.Parameters.Add("Numero", MySqlDbType.VarChar).Value = objIncluirClienteDTO.NumeroRuaCliente;
                objComandoBanco.Parameters.Add("Bairro", MySqlDbType.VarChar).Value = objIncluirClienteDTO.BairroCliente;
                objComandoBanco.Parameters.Add("Cep", MySqlDbType.VarChar).Value = objIncluirClienteDTO.CepCliente;
                objComandoBanco.Parameters.Add("Cidade", MySqlDbType.VarChar).Value = objIncluirClienteDTO.CidadeCliente;
                objComandoBanco.Parameters.Add("Estado", MySqlDbType.VarChar).Value = objIncluirClienteDTO.EstadoCliente;
                objComandoBanco.Parameters.Add("Cnpj_Cpf", MySqlDbType.VarChar).Value = objIncluirClienteDTO.CnpjCpfCliente;
                objComandoBanco.Parameters.Add("Nire", MySqlDbType.VarChar).Value = objIncluirClienteDTO.NireCliente;
                objComandoBanco.Parameters.Add("Cicad", MySqlDbType.VarChar).Value = objIncluirClienteDTO.CicadCliente;
                objComandoBanco.Parameters.Add("EnqFederal", MySqlDbType.VarChar).Value = objIncluirClienteDTO.EnqFederalCliente;
                objComandoBanco.Parameters.Add("Status", MySqlDbType.VarChar).Value = objIncluirClienteDTO.StatusCliente;
                objComandoBanco.Parameters.Add("NomeAdmin", MySqlDbType.VarChar).Value = objIncluirClienteDTO.NomeAdmin;
                objComandoBanco.Parameters.Add("CpfAdmin", MySqlDbType.VarChar).Value = objIncluirClienteDTO.CpfAdmin;
                // CodSimples is bound as VarChar, the same text form the read methods return.
                objComandoBanco.Parameters.Add("CodSimples", MySqlDbType.VarChar).Value = objIncluirClienteDTO.CodSimples;
                objComandoBanco.Parameters.Add("ValCertPj", MySqlDbType.VarChar).Value = objIncluirClienteDTO.ValCertPj;
                objComandoBanco.Parameters.Add("ValCertPf", MySqlDbType.VarChar).Value = objIncluirClienteDTO.ValCertPf;

                // Opening last keeps the connection held only for the single ExecuteNonQuery.
                objConexaoBanco.Open();
                // On success this is the number of rows the INSERT added, which is 1 for this
                // single VALUES list. A failed insert, such as a constraint violation, throws a
                // MySqlException instead of returning 0.
                int linhasAfetadas = objComandoBanco.ExecuteNonQuery();
                return linhasAfetadas;
            }
        }
        //metodo alterar cliente
        public int AlterarCliente(classeClienteDTO objAlterarClienteDTO)
        {
            // Rewrites every column of one existing row from the DTO.
            using (MySqlConnection objConexaoBanco = new MySqlConnection())
            {
                objConexaoBanco.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;
                var objComandoBanco = new MySqlCommand();//classe responsavel por executar o comando no banco
                objComandoBanco.CommandType = CommandType.Text;
                // The same @CodCliente both picks the row in WHERE and is written back to
                // CodCliente, so the key never changes. Every column is overwritten, so a DTO with
                // an empty field clears that field in the row.
                objComandoBanco.CommandText = "UPDATE Cliente SET CodCliente=@CodCliente, Nome=@Nome, Rua=@Rua, Numero=@Numero, Bairro=@Bairro, Cep=@Cep, Cidade=@Cidade, Estado=@Estado, Cnpj_Cpf=@Cnpj_Cpf, Nire=@Nire, Cicad=@Cicad, EnqFederal=@EnqFederal, Status=@Status, NomeAdmin=@NomeAdmin, CpfAdmin=@CpfAdmin, CodSimples=@CodSimples, ValCertPj=@ValCertPj, ValCertPf=@ValCertPf WHERE CodCliente=@CodCliente";
                objComandoBanco.Connection = objConexaoBanco;//no banco executar o comando

                // The key is bound as Int32 and every other field as VarChar, including
                // CodSimples, ValCertPj and ValCertPf.
                objComandoBanco.Parameters.Add("CodCliente", MySqlDbType.Int32).Value = objAlterarClienteDTO.CodCliente;
                objComandoBanco.Parameters.Add("Nome", MySqlDbType.VarChar).Value = objAlterarClienteDTO.NomeCliente;
                objComandoBanco.Parameters.Add("Rua", MySqlDbType.VarChar).Value = objAlterarClienteDTO.RuaCliente;
                objComandoBanco.Parameters.Add("Numero", MySqlDbType.VarChar).Value = objAlterarClienteDTO.NumeroRuaCliente;
                objComandoBanco.Parameters.Add("Bairro", MySqlDbType.VarChar).Value = objAlterarClienteDTO.BairroCliente;
                objComandoBanco.Parameters.Add("Cep", MySqlDbType.VarChar).Value = objAlterarClienteDTO.CepCliente;
                objComandoBanco.Parameters.Add("Cidade", MySqlDbType.VarChar).Value = objAlterarClienteDTO.CidadeCliente;
                objComandoBanco.Parameters.Add("Estado", MySqlDbType.VarChar).Value = objAlterarClienteDTO.EstadoCliente;
                objComandoBanco.Parameters.Add("Cnpj_Cpf", MySqlDbType.VarChar).Value = objAlterarClienteDTO.CnpjCpfCliente;
                objComandoBanco.Parameters.Add("Nire", MySqlDbType.VarChar).Value = objAlterarClienteDTO.NireCliente;
                objComandoBanco.Parameters.Add("Cicad", MySqlDbType.VarChar).Value = objAlterarClienteDTO.CicadCliente;
                objComandoBanco.Parameters.Add("EnqFederal", MySqlDbType.VarChar).Value = objAlterarClienteDTO.EnqFederalCliente;
                objComandoBanco.Parameters.Add("Status", MySqlDbType.VarChar).Value = objAlterarClienteDTO.StatusCliente;
                objComandoBanco.Parameters.Add("NomeAdmin", MySqlDbType.VarChar).Value = objAlterarClienteDTO.NomeAdmin;
                objComandoBanco.Parameters.Add("CpfAdmin", MySqlDbType.VarChar).Value = objAlterarClienteDTO.CpfAdmin;
                objComandoBanco.Parameters.Add("CodSimples", MySqlDbType.VarChar).Value = objAlterarClienteDTO.CodSimples;
                objComandoBanco.Parameters.Add("ValCertPj", MySqlDbType.VarChar).Value = objAlterarClienteDTO.ValCertPj;
                objComandoBanco.Parameters.Add("ValCertPf", MySqlDbType.VarChar).Value = objAlterarClienteDTO.ValCertPf;

                // The connection is opened only after all eighteen parameters are in place.
                objConexaoBanco.Open();
                // A CodCliente that matches no row makes this return 0 rather than throwing.
                int linhasAfetadas = objComandoBanco.ExecuteNonQuery();
                return linhasAfetadas;
            }
        }
        //listar ativo - relatorio
        public IList<classeClienteDTO> RelClienteAtivo(classeClienteDTO objClienteAtivo)
        {
            // Same read pattern as CarregarGrid, but with the status fixed in the SQL.
            using (MySqlConnection objConexaoBanco = new MySqlConnection())
            {
                objConexaoBanco.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                var objComandoBanco = new MySqlCommand();
                objComandoBanco.CommandType = CommandType.Text;
                // This gives the same rows, order and mapping as calling CarregarGrid with
                // StatusCliente set to Ativo; only the literal 'Ativo' in the SQL decides the
                // filter, and no parameters are bound.
                objComandoBanco.CommandText = "SELECT * FROM Cliente WHERE Status='Ativo' order by Nome ASC";
                objComandoBanco.Connection = objConexaoBanco;

                MySqlDataReader leitor;
                IList<classeClienteDTO> objListaClienteDTO = new List<classeClienteDTO>();
                objConexaoBanco.Open();
                // The reader is used only inside this using block and is fully consumed before the
                // return.
                leitor = objComandoBanco.ExecuteReader();
                if (leitor.HasRows)
                {
                    while (leitor.Read())
                    {
                        classeClienteDTO objClienteDTO = new classeClienteDTO();
                        // As elsewhere, a NULL CodCliente throws here, and NULL text columns
                        // become empty strings.
                        objClienteDTO.CodCliente = Convert.ToInt32(leitor["CodCliente"]);
                        objClienteDTO.NomeCliente = Convert.ToString(leitor["Nome"]);
                        objClienteDTO.CnpjCpfCliente = Convert.ToString(leitor["Cnpj_Cpf"]);
                        objClienteDTO.StatusCliente = Convert.ToString(leitor["Status"]);
                        objClienteDTO.RuaCliente = Convert.ToString(leitor["Rua"]);
                        objClienteDTO.NumeroRuaCliente = Convert.ToString(leitor["Numero"]);
                        objClienteDTO.BairroCliente = Convert.ToString(leitor["Bairro"]);
                        objClienteDTO.CepCliente = Convert.ToString(leitor["Cep"]);
                        objClienteDTO.CidadeCliente = Convert.ToString(leitor["Cidade"]);
                        objClienteDTO.EstadoCliente = Convert.ToString(leitor["Estado"]);
                        objClienteDTO.NireCliente = Convert.ToString(leitor["Nire"]);
                        objClienteDTO.CicadCliente = Convert.ToString(leitor["Cicad"]);
                        objClienteDTO.EnqFederalCliente = Convert.ToString(leitor["EnqFederal"]);
                        objClienteDTO.NomeAdmin = Convert.ToString(leitor["NomeAdmin"]);
                        objClienteDTO.CpfAdmin = Convert.ToString(leitor["CpfAdmin"]);
                        objClienteDTO.CodSimples = Convert.ToString(leitor["CodSimples"]);
                        objClienteDTO.ValCertPj = Convert.ToString(leitor["ValCertPj"]);
                        objClienteDTO.ValCertPf = Convert.ToString(leitor["ValCertPf"]);
                        objListaClienteDTO.Add(objClienteDTO);
                    }
                }
                // An empty list comes back when no client is active.
                return objListaClienteDTO;
            }

        }

        //listar inativo - relatorio
        public IList<classeClienteDTO> RelClienteInativo(classeClienteDTO objClienteInativo)
        {
            // Mirror of RelClienteAtivo with the other status value.
            using (MySqlConnection objConexaoBanco = new MySqlConnection())
            {
                objConexaoBanco.ConnectionString = camadaDados.Properties.Settings.Default.StringConexao;

                var objComandoBanco = new MySqlCommand();
                objComandoBanco.CommandType = CommandType.Text;
                // Matches CarregarGrid called with StatusCliente set to Inativo; rows with any
                // other Status text appear in neither report.
                objComandoBanco.CommandText = "SELECT * FROM Cliente WHERE Status='Inativo' order by Nome ASC";
                objComandoBanco.Connection = objConexaoBanco;

                MySqlDataReader leitor;
                IList<classeClienteDTO> objListaClienteDTO = new List<classeClienteDTO>();
                objConexaoBanco.Open();
                leitor = objComandoBanco.ExecuteReader();
                if (leitor.HasRows)
                {
                    while (leitor.Read())
                    {
                        // Each of the five read methods repeats this column mapping, so a column
                        // added to Cliente has to be copied into all five to show up everywhere.
                        classeClienteDTO objClienteDTO = new classeClienteDTO();
                        objClienteDTO.CodCliente = Convert.ToInt32(leitor["CodCliente"]);
                        objClienteDTO.NomeCliente = Convert.ToString(leitor["Nome"]);
                        objClienteDTO.CnpjCpfCliente = Convert.ToString(leitor["Cnpj_Cpf"]);
                        objClienteDTO.StatusCliente = Convert.ToString(leitor["Status"]);
                        objClienteDTO.RuaCliente = Convert.ToString(leitor["Rua"]);
                        objClienteDTO.NumeroRuaCliente = Convert.ToString(leitor["Numero"]);
                        objClienteDTO.BairroCliente = Convert.ToString(leitor["Bairro"]);
                        objClienteDTO.CepCliente = Convert.ToString(leitor["Cep"]);
                        objClienteDTO.CidadeCliente = Convert.ToString(leitor["Cidade"]);
                        objClienteDTO.EstadoCliente = Convert.ToString(leitor["Estado"]);
                        objClienteDTO.NireCliente = Convert.ToString(leitor["Nire"]);
                        objClienteDTO.CicadCliente = Convert.ToString(leitor["Cicad"]);
                        objClienteDTO.EnqFederalCliente = Convert.ToString(leitor["EnqFederal"]);
                        objClienteDTO.NomeAdmin = Convert.ToString(leitor["NomeAdmin"]);
                        objClienteDTO.CpfAdmin = Convert.ToString(leitor["CpfAdmin"]);
                        objClienteDTO.CodSimples = Convert.ToString(leitor["CodSimples"]);
                        objClienteDTO.ValCertPj = Convert.ToString(leitor["ValCertPj"]);
                        objClienteDTO.ValCertPf = Convert.ToString(leitor["ValCertPf"]);
                        objListaClienteDTO.Add(objClienteDTO);
                    }
                }
                // The connection closes after the list is returned, as in the other readers.
                return objListaClienteDTO;
            }
        }
    }
}
