/*
 * Runs the agenda, tax calendar, birthday and event data classes against the App.config database.
 * Each test first empties its own table with Banco.Limpar, so counts, Single calls and list orders
 * see only the rows it writes. The setting in Banco.cs runs the tests one at a time, because they
 * share tables. Each test inserts rows, reads them back, alters and deletes the row it read, and
 * places dates before, on and after today to check the filters.
 */
using System;
using System.Linq;
using camadaDTO;
using Xunit;

namespace camadaDados.Tests
{
    public class AgendaTests
    {
        /// <summary>
        /// Read once, when the class is first used; every expected date below is an offset from
        /// this midnight value.
        /// </summary>
        static readonly DateTime Hoje = DateTime.Today;

        [Fact]
        public void AgendaTelefonica_IncluirAlterarExcluirProcurarEListar()
        {
            Banco.Limpar("Agenda");
            classeAgTelDados objAgTelDados = new classeAgTelDados();
            // IncluirAgTel returns the affected row count, 1 for one insert. The second contact
            // leaves six text fields null, and the insert accepts them.
            Assert.Equal(1, objAgTelDados.IncluirAgTel(new classeAgTelDTO { Nome = "Mariana Costa", Ddd = "11", Numero = "33334444", Celular = "999998888", Email = "mariana@exemplo.com", Contato = "Financeiro", Obs = "Ligar de manha", Tipo = "Cliente" }));
            objAgTelDados.IncluirAgTel(new classeAgTelDTO { Nome = "Bruno Alves", Tipo = "Fornecedor" });

            // "ana" is inside "Mariana Costa" but not "Bruno Alves", so the search matches part of
            // the name and Single proves there is exactly one hit.
            classeAgTelDTO objLido = objAgTelDados.ProcurarAgTel(new classeAgTelDTO { Nome = "ana" }).Single();
            // All eight text fields are compared at once, so a value written to the wrong column
            // fails here.
            Assert.Equal(new[] { "Mariana Costa", "11", "33334444", "999998888", "mariana@exemplo.com", "Financeiro", "Ligar de manha", "Cliente" },
                new[] { objLido.Nome, objLido.Ddd, objLido.Numero, objLido.Celular, objLido.Email, objLido.Contato, objLido.Obs, objLido.Tipo });

            objLido.Nome = "Adriana Costa";
            objLido.Numero = "30305050";
            // objLido is the row read from the database, so it carries the CodAgenda that the
            // database assigned.
            Assert.Equal(1, objAgTelDados.AlterarAgTel(objLido));
            // Adriana sorts before Bruno by name and was also inserted first, so this order does
            // not tell name order from insertion order.
            Assert.Equal(new[] { "Adriana Costa", "Bruno Alves" }, objAgTelDados.CarregarGrid().Select(a => a.Nome));
            Assert.Equal("30305050", objAgTelDados.CarregarGrid()[0].Numero);

            Assert.Equal(1, objAgTelDados.ExcluirAgTel(objLido));
            Assert.Equal(new[] { "Bruno Alves" }, objAgTelDados.CarregarGrid().Select(a => a.Nome));
        }

        [Fact]
        public void AgendaTributaria_IncluirAlterarExcluirEProcurar()
        {
            Banco.Limpar("AgendaTributaria");
            classeAgTribDados objAgTribDados = new classeAgTribDados();
            Assert.Equal(1, objAgTribDados.IncluirAgendaTributaria(new classeAgTribDTO { PrazoAgendaTributaria = Hoje.AddDays(5), DescricaoAgendaTributaria = "Recolher DAS", CompetenciaAgendaTributaria = "11/2026" }));
            objAgTribDados.IncluirAgendaTributaria(new classeAgTribDTO { PrazoAgendaTributaria = Hoje.AddDays(6), DescricaoAgendaTributaria = "Entregar DCTF", CompetenciaAgendaTributaria = "10/2026" });

            // Only "Recolher DAS" contains "DAS", so the description search matches a substring.
            classeAgTribDTO objLido = objAgTribDados.ProcurarAgendaTributaria(new classeAgTribDTO { DescricaoAgendaTributaria = "DAS" }).Single();
            Assert.Equal(Hoje.AddDays(5), objLido.PrazoAgendaTributaria);
            Assert.Equal("11/2026", objLido.CompetenciaAgendaTributaria);

            objLido.DescricaoAgendaTributaria = "Recolher DAS do Simples";
            objLido.PrazoAgendaTributaria = Hoje.AddDays(7);
            Assert.Equal(1, objAgTribDados.AlterarAgendaTributaria(objLido));
            // DCTF, due in 6 days, now comes before the DAS row moved to 7 days, even though DAS
            // was inserted first. The next test's order is not alphabetical, so both fit sorting
            // by deadline.
            Assert.Equal(new[] { "Entregar DCTF", "Recolher DAS do Simples" }, objAgTribDados.CarregarGrid().Select(a => a.DescricaoAgendaTributaria));

            Assert.Equal(1, objAgTribDados.ExcluirAgendaTributaria(objLido));
            Assert.Empty(objAgTribDados.ProcurarAgendaTributaria(new classeAgTribDTO { DescricaoAgendaTributaria = "DAS" }));
        }

        [Fact]
        public void AgendaTributaria_FiltrosDeDataEDiasEmNegrito()
        {
            Banco.Limpar("AgendaTributaria");
            classeAgTribDados objAgTribDados = new classeAgTribDados();
            // The rows sit at today 10:00, yesterday, one month ahead and one year ahead, so every
            // filter has rows to include and rows to leave out.
            objAgTribDados.IncluirAgendaTributaria(new classeAgTribDTO { PrazoAgendaTributaria = Hoje.AddHours(10), DescricaoAgendaTributaria = "Hoje" });
            objAgTribDados.IncluirAgendaTributaria(new classeAgTribDTO { PrazoAgendaTributaria = Hoje.AddDays(-1), DescricaoAgendaTributaria = "Ontem" });
            objAgTribDados.IncluirAgendaTributaria(new classeAgTribDTO { PrazoAgendaTributaria = Hoje.AddMonths(1), DescricaoAgendaTributaria = "Mes seguinte" });
            objAgTribDados.IncluirAgendaTributaria(new classeAgTribDTO { PrazoAgendaTributaria = Hoje.AddYears(1), DescricaoAgendaTributaria = "Ano seguinte" });

            // Yesterday is left out while today's 10:00 row stays at any hour, so the grid starts
            // at the current day, not the current time.
            Assert.Equal(new[] { "Hoje", "Mes seguinte", "Ano seguinte" }, objAgTribDados.CarregarGrid().Select(a => a.DescricaoAgendaTributaria));
            // Only today's row is listed. Next month is outside the month, and yesterday is
            // dropped even on days when it falls in the same month.
            Assert.Equal(new[] { "Hoje" }, objAgTribDados.CarregarGridMes().Select(a => a.DescricaoAgendaTributaria));
            // The calendar query picks one given day and, unlike the grids, returns past
            // deadlines.
            Assert.Equal(new[] { "Ontem" }, objAgTribDados.CarregarGridCalendario(new classeAgTribDTO { PrazoAgendaTributaria = Hoje.AddDays(-1) }).Select(a => a.DescricaoAgendaTributaria));
            // All four dates come back, past ones too, and the 10:00 row comes back as Hoje, so
            // the dates carry no time part. The return order is not checked, so OrderBy is applied
            // first.
            Assert.Equal(new[] { Hoje.AddDays(-1), Hoje, Hoje.AddMonths(1), Hoje.AddYears(1) }, objAgTribDados.NegritarCalendario().OrderBy(d => d));
        }

        [Fact]
        public void Aniversarios_IncluirAlterarExcluirProcurarEListar()
        {
            Banco.Limpar("Aniversario");
            classeAniverDados objAniverDados = new classeAniverDados();
            Assert.Equal(1, objAniverDados.IncluirAniver(new classeAniverDTO { Nome = "Luciana Rocha", Nasc = new DateTime(1985, 4, 20), Obs = "Cliente antiga" }));
            objAniverDados.IncluirAniver(new classeAniverDTO { Nome = "Antonio Reis", Nasc = new DateTime(1970, 9, 2) });

            // Substring search: "ciana" is only inside "Luciana Rocha".
            classeAniverDTO objLido = objAniverDados.ProcurarAniver(new classeAniverDTO { Nome = "ciana" }).Single();
            Assert.Equal(new DateTime(1985, 4, 20), objLido.Nasc);
            Assert.Equal("Cliente antiga", objLido.Obs);

            objLido.Nome = "Luciana Rocha Lima";
            objLido.Nasc = new DateTime(1985, 4, 21);
            Assert.Equal(1, objAniverDados.AlterarAniver(objLido));
            // Antonio, inserted second, is listed first. His name and his birth year both sort
            // first, so either could be ordering the grid.
            Assert.Equal(new[] { "Antonio Reis", "Luciana Rocha Lima" }, objAniverDados.CarregarGrid().Select(a => a.Nome));
            Assert.Equal(new DateTime(1985, 4, 21), objAniverDados.CarregarGrid()[1].Nasc);

            Assert.Equal(1, objAniverDados.ExcluirAniver(objLido));
            Assert.Equal(new[] { "Antonio Reis" }, objAniverDados.CarregarGrid().Select(a => a.Nome));
        }

        [Fact]
        public void Aniversarios_DoMesOrdenadosPeloDia()
        {
            Banco.Limpar("Aniversario");
            classeAniverDados objAniverDados = new classeAniverDados();
            // Days 20 and 3 exist in every month. Hoje.AddMonths(1).Month wraps from December to
            // January, so the third row is always in another month.
            objAniverDados.IncluirAniver(new classeAniverDTO { Nome = "Dia 20", Nasc = new DateTime(1990, Hoje.Month, 20) });
            objAniverDados.IncluirAniver(new classeAniverDTO { Nome = "Dia 3", Nasc = new DateTime(1960, Hoje.Month, 3) });
            objAniverDados.IncluirAniver(new classeAniverDTO { Nome = "Outro mes", Nasc = new DateTime(1990, Hoje.AddMonths(1).Month, 10) });

            // The month matches whatever the birth year. Dia 3 was inserted second yet comes
            // first, but its year 1960 is also earlier than 1990, so this does not tell day order
            // from full-date order.
            Assert.Equal(new[] { "Dia 3", "Dia 20" }, objAniverDados.CarregarGridMes().Select(a => a.Nome));
        }

        [Fact]
        public void Eventos_IncluirAlterarExcluirEProcurar()
        {
            Banco.Limpar("Evento");
            classeEventoDados objEventoDados = new classeEventoDados();
            // The day is three days ahead, so the event stays inside CarregarGrid, which leaves
            // out past days in the next test.
            DateTime dia = Hoje.AddDays(3);
            Assert.Equal(1, objEventoDados.IncluirEvento(new classeEventoDTO { DataEvento = dia, HoraEvento = dia.AddHours(14).AddMinutes(30), NomeColaborador = "Mariana", DescricaoEvento = "Reuniao com cliente" }));
            objEventoDados.IncluirEvento(new classeEventoDTO { DataEvento = dia, HoraEvento = dia.AddHours(9), NomeColaborador = "Ana", DescricaoEvento = "Visita" });

            // "ana" also matches "Ana", so the search ignores letter case. Mariana comes before
            // Ana, which is neither hour order (14:30 vs 9:00) nor name order.
            Assert.Equal(new[] { "Mariana", "Ana" }, objEventoDados.ProcurarEvento(new classeEventoDTO { NomeColaborador = "ana" }).Select(e => e.NomeColaborador));
            classeEventoDTO objLido = objEventoDados.ProcurarEvento(new classeEventoDTO { NomeColaborador = "Mari" }).Single();
            Assert.Equal(dia, objLido.DataEvento);
            Assert.Equal(dia.AddHours(14).AddMinutes(30), objLido.HoraEvento);

            objLido.DescricaoEvento = "Reuniao remarcada";
            objLido.HoraEvento = dia.AddHours(16);
            Assert.Equal(1, objEventoDados.AlterarEvento(objLido));
            // The event is read again instead of trusting objLido, so the new description and the
            // 16:00 hour are proven to come from the database.
            classeEventoDTO objAlterado = objEventoDados.ProcurarEvento(new classeEventoDTO { NomeColaborador = "Mari" }).Single();
            Assert.Equal("Reuniao remarcada", objAlterado.DescricaoEvento);
            Assert.Equal(dia.AddHours(16), objAlterado.HoraEvento);

            Assert.Equal(1, objEventoDados.ExcluirEvento(objLido));
            Assert.Equal(new[] { "Ana" }, objEventoDados.CarregarGrid().Select(e => e.NomeColaborador));
        }

        [Fact]
        public void Eventos_FiltrosDeDataEDiasEmNegrito()
        {
            Banco.Limpar("Evento");
            classeEventoDados objEventoDados = new classeEventoDados();
            // Today's events are inserted afternoon first, so the day grid's order cannot come
            // from insertion.
            objEventoDados.IncluirEvento(new classeEventoDTO { DataEvento = Hoje, HoraEvento = Hoje.AddHours(15), DescricaoEvento = "Hoje tarde" });
            objEventoDados.IncluirEvento(new classeEventoDTO { DataEvento = Hoje, HoraEvento = Hoje.AddHours(8), DescricaoEvento = "Hoje manha" });
            objEventoDados.IncluirEvento(new classeEventoDTO { DataEvento = Hoje.AddDays(-1), HoraEvento = Hoje.AddDays(-1), DescricaoEvento = "Ontem" });
            objEventoDados.IncluirEvento(new classeEventoDTO { DataEvento = Hoje.AddDays(2), HoraEvento = Hoje.AddDays(2), DescricaoEvento = "Depois" });

            // Yesterday is left out. The grid's own order is not checked, so OrderBy is applied
            // first.
            Assert.Equal(new[] { "Depois", "Hoje manha", "Hoje tarde" }, objEventoDados.CarregarGrid().Select(e => e.DescricaoEvento).OrderBy(d => d));
            // Morning comes before afternoon, the reverse of insertion, so the day grid sorts by
            // hour.
            Assert.Equal(new[] { "Hoje manha", "Hoje tarde" }, objEventoDados.CarregarGridDia().Select(e => e.DescricaoEvento));
            Assert.Equal(new[] { "Ontem" }, objEventoDados.CarregarGridCalendario(new classeEventoDTO { DataEvento = Hoje.AddDays(-1) }).Select(e => e.DescricaoEvento));
            // Today appears twice, one date per event, so NegritarCalendario does not merge equal
            // days.
            Assert.Equal(new[] { Hoje.AddDays(-1), Hoje, Hoje, Hoje.AddDays(2) }, objEventoDados.NegritarCalendario().OrderBy(d => d));
        }
    }
}
