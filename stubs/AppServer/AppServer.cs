// A plain stand-in for the application server, not the real one: it implements the contract
// ServiceReference.IAppServerService in a WCF ServiceHost (net.tcp, one session per client),
// with its data in one in-memory SQLite database. Every answer is computed from what it is sent.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using Mono.Data.Sqlite;
using KGnFvextBD.ServiceReference;

namespace AppServer
{

[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
public class AppServerService : IAppServerService
{
    static readonly SqliteConnection gConexion = new SqliteConnection("Data Source=:memory:");
    string gUsuario;
    string gEmpresa;

    static AppServerService()
    {
        gConexion.Open();
        Filas("create table salidas (programa, usuario, empresa)");
    }

    public static ServiceHost Abrir(int pPuerto)
    {
        ServiceHost host = new ServiceHost(typeof(AppServerService));
        host.AddServiceEndpoint(typeof(IAppServerService), new NetTcpBinding(SecurityMode.None),
            "net.tcp://localhost:" + pPuerto + "/KGnFvextWCF");
        host.Open();
        return host;
    }

    static void Main(string[] args)
    {
        Abrir(args.Length > 0 ? int.Parse(args[0]) : 8523);
        Console.WriteLine("AppServer listening");
        Thread.Sleep(Timeout.Infinite);
    }

    // Runs pStSql with pValores bound to @p1, @p2, ...; a NULL comes back as null.
    static List<object[]> Filas(string pStSql, params object[] pValores)
    {
        List<object[]> filas = new List<object[]>();
        lock (gConexion)
        {
            SqliteCommand cmd = new SqliteCommand(pStSql, gConexion);
            for (int i = 0; i < pValores.Length; i++) cmd.Parameters.AddWithValue("@p" + (i + 1), pValores[i]);
            using (SqliteDataReader rd = cmd.ExecuteReader())
            {
                while (rd.Read())
                {
                    object[] fila = new object[rd.FieldCount];
                    rd.GetValues(fila);
                    filas.Add(Array.ConvertAll(fila, v => v is DBNull ? null : v));
                }
            }
        }
        return filas;
    }

    public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
    {
        pDataOUT = new object[0];
        pStError = "";
        if (string.IsNullOrEmpty(pDataIN[0] as string)) { pStError = "Usuario no valido"; return 1; }
        gUsuario = (string)pDataIN[0];
        pDataOUT = new object[] { gUsuario };
        return 0;
    }

    public void AsignaEmpresa(object[] pDataIN)
    {
        gEmpresa = pDataIN[0] as string;
    }

    public DateTime BuscarFechaServidor()
    {
        return DateTime.Now;
    }

    public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
    {
        pDataOUT = new object[0];
        pStError = "";
        object[] valores = new object[pDataIN.Length - 1];
        Array.Copy(pDataIN, 1, valores, 0, valores.Length);
        try { pDataOUT = Filas((string)pDataIN[0], valores).ConvertAll(f => (object)f).ToArray(); }
        catch (SqliteException ex) { pStError = ex.Message; return 1; }
        return 0;
    }

    public void ActualizarSalidas(string pStCodProg)
    {
        Filas("insert into salidas values (@p1, @p2, @p3)", pStCodProg, gUsuario, gEmpresa);
    }

    public int Generic(object[] pDataIN, out object[] pDataOUT)
    {
        pDataOUT = pDataIN;
        return 0;
    }

    public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
    {
        pDataOUT = Array.ConvertAll(pArrPrograma, p => (object)(p + ".exe " + pStParams));
    }

    public int GenerarRMT(object[] pDataIN)
    {
        return pDataIN.Length;
    }

    public object AS_GetProviderNames()
    {
        return string.Join(",", Filas("select name from sqlite_master where type = 'table'").ConvertAll(f => f[0]));
    }

    public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
    {
        bool sinParams = Params.Length == 1 && "".Equals(Params[0]);
        List<object[]> filas = Filas(CommandText == "" ? "select * from " + ProviderName : CommandText, sinParams ? new object[0] : Params);
        if (Count > 0 && filas.Count > Count) filas.RemoveRange(Count, filas.Count - Count);
        RecsOut = filas.Count;
        return string.Join("\n", filas.ConvertAll(f => string.Join("\t", f)));
    }

    public object AS_GetParams(string ProviderName, ref object OwnerData)
    {
        return string.Join(",", Filas("select name from pragma_table_info(@p1)", ProviderName).ConvertAll(f => f[0]));
    }

    public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
    {
        return Row;
    }

    public object AS_DataRequest(string ProviderName, object[] Data)
    {
        return Data.Length;
    }

    public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
    {
        Filas(CommandText, Params == null ? new object[0] : new object[] { Params });
    }

    public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
    {
        ErrorCount = 0;
        string primerError = null;
        foreach (string linea in ((string)Delta).Split('\n'))
        {
            string[] valores = linea.Split('\t');
            string[] marcas = new string[valores.Length];
            for (int i = 0; i < marcas.Length; i++) marcas[i] = "@p" + (i + 1);
            try { Filas("insert into " + ProviderName + " values (" + string.Join(", ", marcas) + ")", valores); }
            catch (SqliteException ex) { ErrorCount++; if (primerError == null) primerError = ex.Message; }
        }
        return primerError;
    }
}

} // namespace AppServer
