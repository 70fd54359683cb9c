using System.Configuration;
using MySql.Data.MySqlClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace camadaDados.Tests
{
    /// <summary>
    /// Clears and writes rows straight into the test database, on the connection string of
    /// App.config that the library reads as well.
    /// </summary>
    internal static class Banco
    {
        public static void Executar(string sql, params (string Nome, object Valor)[] parametros)
        {
            string stringConexao = ConfigurationManager.ConnectionStrings["camadaDados.Properties.Settings.StringConexao"].ConnectionString;
            using (MySqlConnection conexao = new MySqlConnection(stringConexao))
            {
                MySqlCommand comando = new MySqlCommand(sql, conexao);
                foreach (var parametro in parametros)
                    comando.Parameters.AddWithValue(parametro.Nome, parametro.Valor);
                conexao.Open();
                comando.ExecuteNonQuery();
            }
        }

        public static void Limpar(params string[] tabelas)
        {
            foreach (string tabela in tabelas)
                Executar("DELETE FROM " + tabela);
        }
    }
}
