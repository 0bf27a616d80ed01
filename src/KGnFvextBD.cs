using System;
using System.ServiceModel;
using System.Runtime.InteropServices;
using KactusDiscovery;

namespace KGnFvextBD
{
    [ComVisible(true)]
    [Guid("90D2B49D-9EA0-43A2-AC8B-70FCE5B66BA4")]
public interface IKGnFvext
{
    void Set_Appserver(string valueA, string valueB);
    int ProgramLogin(object p_data_in, out Object p_data_out, out string p_txtError);
    int Generic(Object pDataIN, out Object pDataOUT);
    DateTime BuscarFechaServidor();
    void ActualizarSalidas(string pStCodProg);
    void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out Object pDataOUT);
    Int32 GenerarRMT(Object pDataIN);
    void AsignaEmpresa(Object pDataIN);

    Int32 EjecutarSQL(Object pDataIN, out Object pDataOUT, out string pStError);

} // public interface IKGnFvext
} // namespace KGnFvextBD

namespace KGnFvextBD.ServiceReference
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://kactus", ConfigurationName="ServiceReference.IKGnFvextWCF", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IAppServerService
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKGnFvextWCF/AS_ApplyUpdates", ReplyAction="http://kactus/IKGnFvextWCF/AS_ApplyUpdatesResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKGnFvextWCF/AS_GetRecords", ReplyAction="http://kactus/IKGnFvextWCF/AS_GetRecordsResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKGnFvextWCF/AS_DataRequest", ReplyAction="http://kactus/IKGnFvextWCF/AS_DataRequestResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_DataRequest(string ProviderName, object[] Data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKGnFvextWCF/AS_GetProviderNames", ReplyAction="http://kactus/IKGnFvextWCF/AS_GetProviderNamesResponse")]
        object AS_GetProviderNames();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKGnFvextWCF/AS_GetParams", ReplyAction="http://kactus/IKGnFvextWCF/AS_GetParamsResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_GetParams(string ProviderName, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKGnFvextWCF/AS_RowRequest", ReplyAction="http://kactus/IKGnFvextWCF/AS_RowRequestResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKGnFvextWCF/AS_Execute", ReplyAction="http://kactus/IKGnFvextWCF/AS_ExecuteResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKGnFvextWCF/ProgramLogin", ReplyAction="http://kactus/IKGnFvextWCF/ProgramLoginResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKGnFvextWCF/Generic", ReplyAction="http://kactus/IKGnFvextWCF/GenericResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int Generic(object[] pDataIN, out object[] pDataOUT);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKGnFvextWCF/BuscarFechaServidor", ReplyAction="http://kactus/IKGnFvextWCF/BuscarFechaServidorResponse")]
        System.DateTime BuscarFechaServidor();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKGnFvextWCF/ActualizarSalidas", ReplyAction="http://kactus/IKGnFvextWCF/ActualizarSalidasResponse")]
        void ActualizarSalidas(string pStCodProg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKGnFvextWCF/BuscarPathProgramaArreglo", ReplyAction="http://kactus/IKGnFvextWCF/BuscarPathProgramaArregloResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKGnFvextWCF/GenerarRMT", ReplyAction="http://kactus/IKGnFvextWCF/GenerarRMTResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int GenerarRMT(object[] pDataIN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKGnFvextWCF/AsignaEmpresa", ReplyAction="http://kactus/IKGnFvextWCF/AsignaEmpresaResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        void AsignaEmpresa(object[] pDataIN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKGnFvextWCF/EjecutarSQL", ReplyAction="http://kactus/IKGnFvextWCF/EjecutarSQLResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);
    }

}

namespace KGnFvextBD
{

[ComVisible(true)]
[Guid("3A1455B4-A587-4C18-BC29-B3378288266D")]
[ProgId("KGnFvextBD.KGnFvext")]
[ClassInterface(ClassInterfaceType.AutoDual)]
public class KGnFvext : IKGnFvext, Midas.IAppServer, IDisposable
{
ServiceReference.IAppServerService com;
Object g_data_in;
Object g_data_out;
string g_Txterror;
string g_servidor;
string g_puerto;
string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente" ;

public KGnFvext()
{
}

private void InicializaServer()
{
    Set_Appserver(g_servidor, g_puerto);
    if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1) throw new COMException(g_Txterror);
}

public void Set_Appserver(string valueA, string valueB)
{
      g_servidor = valueA;
      g_puerto = valueB;
      if (com != null) ((IClientChannel)com).Abort();
      com = new ServiceWrapper<ServiceReference.IAppServerService>(valueA, valueB).Channel;
}
public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
{
    try
    {
        object RetVal;
        RetVal=com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
        if (RetVal==null) { return DBNull.Value;}
        return RetVal;
    }
    catch (FaultException ex) { throw new COMException(ex.Message); }
    catch(System.ServiceModel.CommunicationException)
    {
        InicializaServer();
        object RetVal;
        RetVal=com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
        if (RetVal==null) { return DBNull.Value;}
        return RetVal;
    }
    catch(System.TimeoutException ex)
    {
        InicializaServer();
        throw new COMException(ex.GetType().FullName + Message);
    }
    catch (Exception ex) { throw new COMException(ex.GetType().FullName + ex.Message); }
}

public object AS_GetRecords(string ProviderName, int Count,out int RecsOut, int Options,
                string CommandText, ref object Params, ref object OwnerData)
{
    if (CommandText == null) { CommandText = ""; }
    if (Params == DBNull.Value) { Params=""; }
    object[] objParams;
    if (Params is object[] && !(Params==DBNull.Value))
    {
        objParams = (object[])Params; 
    }
    else
    {
        objParams=new object[1];
        objParams[0]=Params;
    }
    object RetVal;
    try
    {
        RetVal=com.AS_GetRecords(ProviderName, Count, out RecsOut, Options,CommandText, ref objParams, ref OwnerData);
        Params="";
        return RetVal;
    }
    catch (FaultException ex) { throw new COMException(ex.Message); }
    catch(System.ServiceModel.CommunicationException)
    {
        InicializaServer();
        RetVal=com.AS_GetRecords(ProviderName,Count,out RecsOut,Options,CommandText,ref objParams,ref OwnerData);
        Params="";
        return RetVal;
    }
    catch(System.TimeoutException)
    {
        InicializaServer();
        RetVal=com.AS_GetRecords(ProviderName,Count,out RecsOut,Options,CommandText,ref objParams,ref OwnerData);
        Params="";
        return RetVal;
    }
    catch (Exception ex) { throw new COMException(ex.GetType().FullName + ex.Message); }
}

public object AS_DataRequest(string ProviderName, object Data)
{
    object[] objData;
    if (!(Data==DBNull.Value))   
    {
        objData=(object[])Data;
    }
    else 
    {
        objData=new object[1];
        objData[0]="";
    }
    try
    {
        return com.AS_DataRequest(ProviderName, objData);
    }
    catch (FaultException ex) { throw new COMException(ex.Message); }
    catch(System.ServiceModel.CommunicationException)
    {
        InicializaServer();
        return com.AS_DataRequest(ProviderName, objData);
    }
    catch (System.TimeoutException ex) { throw new COMException(ex.GetType().FullName + Message); }
    catch (Exception ex) { throw new COMException(ex.GetType().FullName + ex.Message); }
}

public object AS_GetProviderNames()
{
    try
    {
        return com.AS_GetProviderNames();
    }
    catch (FaultException ex) { throw new COMException(ex.Message); }
    catch(System.ServiceModel.CommunicationException)
    {
        InicializaServer();
        return com.AS_GetProviderNames();
    }
    catch (System.TimeoutException ex) { throw new COMException(ex.GetType().FullName + Message); }
    catch (Exception ex) { throw new COMException(ex.GetType().FullName + ex.Message); }
}

public object AS_GetParams(string ProviderName, ref object OwnerData)
{
    try
    {
        return com.AS_GetParams(ProviderName, ref OwnerData);
    }
    catch (FaultException ex) { throw new COMException(ex.Message); }
    catch(System.ServiceModel.CommunicationException)
    {
        InicializaServer();
        return com.AS_GetParams(ProviderName, ref OwnerData);
    }
    catch (System.TimeoutException ex) { throw new COMException(ex.GetType().FullName + Message); }
    catch (Exception ex) { throw new COMException(ex.GetType().FullName + ex.Message); }
}

public object AS_RowRequest(string ProviderName, object Row, int RequestType,
                        ref object OwnerData)
{
    try
    {
        return com.AS_RowRequest( ProviderName, Row,  RequestType,ref OwnerData);
    }
    catch (FaultException ex) { throw new COMException(ex.Message); }
    catch(System.ServiceModel.CommunicationException)
    {
        InicializaServer();
        return com.AS_RowRequest( ProviderName, Row,  RequestType,ref OwnerData);
    }
    catch (System.TimeoutException ex) { throw new COMException(ex.GetType().FullName + Message); }
    catch (Exception ex) { throw new COMException(ex.GetType().FullName + ex.Message); }
}

public void AS_Execute(string ProviderName, string CommandText, ref object Params,
                    ref object OwnerData)
{
    try
    {
        com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
    }
    catch (FaultException ex) { throw new COMException(ex.Message); }
    catch(System.ServiceModel.CommunicationException ex) { throw new COMException(ex.Message); }
    catch (System.TimeoutException ex) { throw new COMException(ex.GetType().FullName + Message); }
    catch (Exception ex) { throw new COMException(ex.GetType().FullName + ex.Message); }
}
 private void OnChannelFaulted(object sender, EventArgs e)
        {
        }

public int ProgramLogin(Object p_data_in, out Object p_data_out, out string p_txtError)
{
    try
    {
        g_data_in = p_data_in;
        object[] dI = (object[])p_data_in;
        object[] dOut;
        int intSalida=com.ProgramLogin(dI,out dOut,out p_txtError);
        p_data_out = dOut;
        return intSalida;
    }
    catch(System.ServiceModel.FaultException ex){throw new COMException(ex.Message);}
    catch(System.ServiceModel.CommunicationException ex){p_data_out=0;p_txtError=ex.Message;return 1 ;}
    catch(System.TimeoutException ex){p_data_out=0;p_txtError=ex.Message;return 1 ;}
    catch (Exception ex) { throw new COMException(ex.Message); }
}

public int Generic(Object pDataIN, out Object pDataOUT)
{
    object[] dI;
    if (pDataIN is DBNull) 
    {
        dI = new object[1]; dI[0] = ""; 
    }
    else
    {
      dI = (object[])pDataIN;  
    }
    try
    {
        object[] dOut;
        int intSalida = com.Generic(dI, out dOut);
        pDataOUT = dOut;
        return intSalida;
    }
    catch (FaultException ex) { throw new COMException(ex.Message); }
    catch (System.ServiceModel.CommunicationException ex) { throw new COMException(ex.GetType().FullName + Message); }
    catch (System.TimeoutException ex) { throw new COMException(ex.GetType().FullName + Message); }
    catch (Exception ex) { throw new COMException(ex.GetType().FullName + ex.Message); }
}

public DateTime BuscarFechaServidor() 
{
    try
    {
        return com.BuscarFechaServidor();
    }
    catch (FaultException ex) { throw new COMException(ex.Message); }
    catch(System.ServiceModel.CommunicationException ex) {throw new COMException(ex.GetType().FullName + "  " + Message);}
    catch(System.TimeoutException ex){ throw new COMException(ex.GetType().FullName + "  " + Message);}
    catch(Exception ex){throw new COMException(ex.GetType().FullName + "  " + ex.Message);}
}

public void ActualizarSalidas(string pStCodProg)
{
    try
    {
        com.ActualizarSalidas(pStCodProg);
    }
    catch(System.ServiceModel.FaultException ex){throw new COMException(ex.Message);}
    catch(System.ServiceModel.CommunicationException ex) { throw new COMException(ex.GetType().FullName + "  " + Message);}
    catch(System.TimeoutException ex){ throw new COMException(ex.GetType().FullName + "  " + Message);}
    catch(Exception ex){throw new COMException(ex.GetType().FullName + "  " + ex.Message);}

}

public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out Object pDataOUT)
{
    try
    {
        object[] dI = (object[])pArrPrograma;
        object[] dOut;
        com.BuscarPathProgramaArreglo(dI, pStParams, pStTipUsua, pStCodUsua, out dOut);
        pDataOUT = dOut;
    }
    catch (FaultException ex) { throw new COMException(ex.Message); }
    catch(System.ServiceModel.CommunicationException ex) { throw new COMException(ex.GetType().FullName + "  " + Message);}
    catch(System.TimeoutException ex){ throw new COMException(ex.GetType().FullName + "  " + Message);}
    catch(Exception ex){throw new COMException(ex.GetType().FullName + "  " + ex.Message);}

}

public int GenerarRMT(Object pDataIN)
{
    try
    {
        object[] dI = (object[])pDataIN;
        return com.GenerarRMT(dI);
    }
    catch (FaultException ex) { throw new COMException(ex.Message); }
    catch(System.ServiceModel.CommunicationException ex) { throw new COMException(ex.GetType().FullName + "  " + Message);}
    catch(System.TimeoutException ex){ throw new COMException(ex.GetType().FullName + "  " + Message);}
    catch(Exception ex){throw new COMException(ex.GetType().FullName + "  " + ex.Message);}
}

public void AsignaEmpresa(Object pDataIN)
{
    try
    {
        object[] dI = (object[])pDataIN;
        com.AsignaEmpresa(dI);
    }
    catch(System.ServiceModel.FaultException ex){throw new COMException(ex.Message);}
    catch(System.ServiceModel.CommunicationException ex) { throw new COMException(ex.GetType().FullName+"  "+ Message);}
    catch(System.TimeoutException ex){ throw new COMException(ex.GetType().FullName+"  "+ Message);}
    catch(Exception ex){throw new COMException(ex.GetType().FullName+"  "+ex.Message);}
}


public Int32 EjecutarSQL(Object pDataIN, out Object pDataOUT, out string pStError)
{

    try
    {
        object[] dI = (object[])pDataIN;
        object[]dOut;
        int intSalida = com.EjecutarSQL(dI, out dOut,out pStError);
        pDataOUT = dOut;
        return intSalida;
    }
    catch (FaultException ex) { throw new COMException(ex.Message); }
    catch (System.ServiceModel.CommunicationException)
    {
        InicializaServer();
        object[] dI = (object[])pDataIN;
        object[] dOut;
        int intSalida = com.EjecutarSQL(dI, out dOut,out pStError);
        pDataOUT = dOut;
        return intSalida;
    }
    catch (System.TimeoutException ex)
    {
        InicializaServer();
        throw new COMException(ex.GetType().FullName + "  " + Message);
    }
    catch (Exception ex) { throw new COMException(ex.GetType().FullName + "  " + ex.Message); }
}

public void Dispose()
{
if(com != null)
if(((IClientChannel)com).State == CommunicationState.Faulted)
((IClientChannel)com).Abort(); 
else ((IClientChannel)com).Close(); 
}

} // public class KGnFvext


} // namespace KGnFvextBD {
