using System;
using System.Collections.Generic;
using camadaDados;
using camadaDTO;

namespace example
{
    /// <summary>
    /// Reads the office record, adds the client named on the command line and lists the active
    /// clients, through the camadaDados classes and the connection string in App.config.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            //ESCRITORIO CADASTRADO
            new classeEscritorioDados().ValidarEscritorio(new classeEscritorioDTO());
            if (sessaoSistemaDTO.NomeEscritorio == null)
                Console.WriteLine("Nenhum escritorio cadastrado.");
            else
                Console.WriteLine("Escritorio: " + sessaoSistemaDTO.NomeEscritorio);

            //INCLUIR CLIENTE
            classeClienteDados objClienteDados = new classeClienteDados();
            if (args.Length > 0)
            {
                classeClienteDTO objIncluirClienteDTO = new classeClienteDTO();
                objIncluirClienteDTO.NomeCliente = args[0];
                objIncluirClienteDTO.StatusCliente = "Ativo";
                objClienteDados.IncluirCliente(objIncluirClienteDTO);
            }

            //LISTAR CLIENTES ATIVOS
            classeClienteDTO objFiltroDTO = new classeClienteDTO();
            objFiltroDTO.StatusCliente = "Ativo";
            IList<classeClienteDTO> lstClientes = objClienteDados.CarregarGrid(objFiltroDTO);
            foreach (classeClienteDTO objClienteDTO in lstClientes)
                Console.WriteLine(objClienteDTO.CodCliente + " " + objClienteDTO.NomeCliente);
        }
    }
}
