// Drives KGnFvext as the COM client does, against the stand-in opened in-process on a free port.
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Runtime.InteropServices;
using KGnFvextBD;
using Xunit;

public class KGnFvextTests
{
    /// <summary>
    /// Static initializers run in text order, so the port is picked before the host below is opened
    /// on it; one host serves every test in the class.
    /// </summary>
    static readonly int gPuerto = PuertoLibre();
    static ServiceHost gHost = AppServer.AppServerService.Abrir(gPuerto);
    /// <summary>
    /// Passed as OwnerData by ref; xUnit makes a new class instance for each test, so it starts
    /// null in every test.
    /// </summary>
    object gDueno;

    static int PuertoLibre()
    {
        // Port 0 lets the system choose an unused port; stopping the listener releases it so the
        // ServiceHost can bind it.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int puerto = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return puerto;
    }

    /// <summary>
    /// The stub's ProgramLogin echoes the user back as a one-element array, so a successful login
    /// yields { "ana" }.
    /// </summary>
    static KGnFvext Cliente()
    {
        KGnFvext kg = new KGnFvext();
        kg.Set_Appserver("localhost", gPuerto.ToString());
        object datos;
        string error;
        Assert.Equal(0, kg.ProgramLogin(new object[] { "ana", "clave" }, out datos, out error));
        Assert.Equal(new object[] { "ana" }, (object[])datos);
        return kg;
    }

    static object[] Sql(KGnFvext kg, params object[] pDatos)
    {
        object filas;
        string error;
        Assert.Equal(0, kg.EjecutarSQL(pDatos, out filas, out error));
        return (object[])filas;
    }

    /// <summary>
    /// The stub is per session, so restarting drops every open session and its user and company.
    /// Its SQLite connection is static, so tables and rows survive the restart.
    /// </summary>
    static void Reiniciar()
    {
        gHost.Close();
        gHost = AppServer.AppServerService.Abrir(gPuerto);
    }

    [Fact]
    public void ProgramLogin_acepta_y_rechaza()
    {
        KGnFvext kg = Cliente();
        object datos;
        string error;
        // The stub rejects an empty user with code 1 and this message.
        Assert.Equal(1, kg.ProgramLogin(new object[] { "", "clave" }, out datos, out error));
        Assert.Equal("Usuario no valido", error);
        Reiniciar();
        // Even with a valid user, ProgramLogin on a client whose session was dropped is expected
        // to return 1.
        Assert.Equal(1, kg.ProgramLogin(new object[] { "ana", "clave" }, out datos, out error));
    }

    [Fact]
    public void AsignaEmpresa_y_ActualizarSalidas_quedan_en_salidas()
    {
        KGnFvext kg = Cliente();
        kg.AsignaEmpresa(new object[] { "E01" });
        // Inserts the program with the user and company held by this session.
        kg.ActualizarSalidas("P06");
        Assert.Equal(new object[] { "ana", "E01" }, (object[])Sql(kg, "select usuario, empresa from salidas where programa = @p1", "P06")[0]);
    }

    [Fact]
    public void BuscarFechaServidor()
    {
        Assert.InRange(Cliente().BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
    }

    [Fact]
    public void EjecutarSQL_filas_y_error()
    {
        KGnFvext kg = Cliente();
        // SQLite adds two integers to an Int64, so 2 + 3 gives 5L. The stub turns DBNull into
        // null.
        Assert.Equal(new object[] { 5L, null }, (object[])Sql(kg, "select @p1 + @p2, null", 2, 3)[0]);
        object filas;
        string error;
        // The misspelled keyword raises a SqliteException, which the stub turns into code 1 with
        // its message.
        Assert.Equal(1, kg.EjecutarSQL(new object[] { "selec 1" }, out filas, out error));
        Assert.Contains("syntax error", error);
    }

    [Fact]
    public void Generic_BuscarPathProgramaArreglo_GenerarRMT()
    {
        KGnFvext kg = Cliente();
        object respuesta;
        Assert.Equal(0, kg.Generic(new object[] { 1, "a" }, out respuesta));
        Assert.Equal(new object[] { 1, "a" }, (object[])respuesta);
        kg.BuscarPathProgramaArreglo(new object[] { "P1", "P2" }, "-x", "A", "ana", out respuesta);
        // The stub appends ".exe " and the parameter string to each program name.
        Assert.Equal(new object[] { "P1.exe -x", "P2.exe -x" }, (object[])respuesta);
        Assert.Equal(3, kg.GenerarRMT(new object[] { 1, 2, 3 }));
    }

    [Fact]
    public void Lecturas_de_proveedor()
    {
        KGnFvext kg = Cliente();
        // The stub's static constructor creates the salidas table.
        Assert.Contains("salidas", (string)kg.AS_GetProviderNames());
        Assert.Equal("programa,usuario,empresa", kg.AS_GetParams("salidas", ref gDueno));
        Assert.Equal("fila", kg.AS_RowRequest("salidas", "fila", 0, ref gDueno));
        Assert.Equal(2, kg.AS_DataRequest("salidas", new object[] { "a", "b" }));
        int n;
        object parametros = new object[] { "b", 1 };
        // Count 1 trims the two-row union to its first row, and the row's values are joined by a
        // tab. Both parameters are bound to @p1 and @p2.
        Assert.Equal("b\t1", kg.AS_GetRecords("x", 1, out n, 0, "select @p1, @p2 union all select 'c', 2", ref parametros, ref gDueno));
        Assert.Equal(1, n);
        // The test expects the client to hand back an empty string in the ref Params after the
        // call.
        Assert.Equal("", parametros);
    }

    [Fact]
    public void DBNull_y_valor_unico_van_como_arreglo()
    {
        KGnFvext kg = Cliente();
        object respuesta;
        kg.Generic(DBNull.Value, out respuesta);
        // The stub echoes its input, so DBNull must reach it as the one-element array { "" }.
        Assert.Equal(new object[] { "" }, (object[])respuesta);
        Assert.Equal(1, kg.AS_DataRequest("salidas", DBNull.Value));
        int n;
        object parametros = DBNull.Value;
        // DBNull again arrives as { "" }, which the stub treats as having no parameters.
        Assert.Equal("a", kg.AS_GetRecords("x", 0, out n, 0, "select 'a'", ref parametros, ref gDueno));
        parametros = "b";
        // A single value arrives as a one-element array and is bound to @p1.
        Assert.Equal("b", kg.AS_GetRecords("x", 0, out n, 0, "select @p1", ref parametros, ref gDueno));
    }

    [Fact]
    public void Escrituras_de_proveedor()
    {
        KGnFvext kg = Cliente();
        object parametros = null;
        // A null Params reaches the stub's AS_Execute as null, so the statement runs with no bound
        // values.
        kg.AS_Execute("t10", "create table t10 (a, b)", ref parametros, ref gDueno);
        parametros = "x";
        // The stub wraps the single Params value in an array, so the inserted row is ("x", "y").
        kg.AS_Execute("t10", "insert into t10 values (@p1, 'y')", ref parametros, ref gDueno);
        int errores;
        // The one line fits t10's two columns, so the stub returns a null first error, which the
        // test expects back as DBNull.Value.
        Assert.Equal(DBNull.Value, kg.AS_ApplyUpdates("t10", "1\tu", 0, out errores, ref gDueno));
        Assert.Equal(0, errores);
        // Both lines fail: three values and one value against two columns. The count is 2, and
        // only the first error message is returned.
        Assert.Contains("3 values", (string)kg.AS_ApplyUpdates("t10", "1\t2\t3\n4", 0, out errores, ref gDueno));
        Assert.Equal(2, errores);
        int n;
        parametros = DBNull.Value;
        // With an empty CommandText the stub selects every row of the provider's table. Rows are
        // joined by newlines and values by tabs.
        Assert.Equal("x\ty\n1\tu", kg.AS_GetRecords("t10", 0, out n, 0, "", ref parametros, ref gDueno));
    }

    [Fact]
    public void Fallo_del_servidor_llega_como_COMException()
    {
        KGnFvext kg = Cliente();
        int n;
        object parametros = DBNull.Value;
        // The stub lets the SqliteException escape, and IncludeExceptionDetailInFaults carries its
        // message in the fault. The client is expected to rethrow it as a COMException.
        Assert.Contains("syntax error", Assert.Throws<COMException>(() => kg.AS_GetRecords("x", 0, out n, 0, "selec 1", ref parametros, ref gDueno)).Message);
    }

    [Fact]
    public void Sesion_perdida_sin_reintento_da_COMException()
    {
        KGnFvext kg = Cliente();
        Reiniciar();
        Assert.Contains("inactividad", Assert.Throws<COMException>(() => kg.BuscarFechaServidor()).Message);
    }

    [Fact]
    public void Sesion_perdida_reconecta_con_el_ultimo_login()
    {
        // Under Mono a lost session shows as a timeout: the session is opened again, but an update or SQL statement is not sent again.
        KGnFvext kg = Cliente();
        Reiniciar();
        // The first call after the restart fails, and the statement is not resent. The next call
        // runs on a reopened session.
        Assert.Contains("inactividad", Assert.Throws<COMException>(() => Sql(kg, "select 7")).Message);
        Assert.Equal(7L, ((object[])Sql(kg, "select 7")[0])[0]);
        Reiniciar();
        int errores;
        // An update that hits a dropped session is expected to fail, not to be retried.
        Assert.Contains("inactividad", Assert.Throws<COMException>(() => kg.AS_ApplyUpdates("salidas", "P13\tana\tE01", 0, out errores, ref gDueno)).Message);
        Reiniciar();
        int n;
        object parametros = DBNull.Value;
        // After this restart, a read is expected to return its result on the first call.
        Assert.Equal("8", kg.AS_GetRecords("x", 0, out n, 0, "select 8", ref parametros, ref gDueno));
        kg.ActualizarSalidas("P12");
        // The new stub session knows the user only after a login, so "ana" here shows the client
        // replayed its last login.
        Assert.Equal("ana", ((object[])Sql(kg, "select usuario from salidas where programa = 'P12'")[0])[0]);
    }

    [Fact]
    public void Dispose_cierra_el_canal()
    {
        KGnFvext kg = Cliente();
        kg.Dispose();
        // Once the client is disposed, calls are expected to fail as a COMException.
        Assert.Throws<COMException>(() => kg.BuscarFechaServidor());
    }
}
