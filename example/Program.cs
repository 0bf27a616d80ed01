// The README's example: it plays the COM client of KGnFvext.
// Arguments: host port user password sql
using System;
using KGnFvextBD;

class Program
{
    static void Main(string[] args)
    {
        KGnFvext kg = new KGnFvext();
        kg.Set_Appserver(args[0], args[1]);
        object datos;
        string error;
        int salida = kg.ProgramLogin(new object[] { args[2], args[3] }, out datos, out error);
        Console.WriteLine("ProgramLogin: " + salida + " " + error);
        if (salida == 0)
        {
            salida = kg.EjecutarSQL(new object[] { args[4] }, out datos, out error);
            Console.WriteLine("EjecutarSQL: " + salida + " " + error);
            foreach (object[] fila in (object[])datos) Console.WriteLine(string.Join("\t", fila));
        }
        kg.Dispose();
    }
}
