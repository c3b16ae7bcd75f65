using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace WelleNex.BusinessLayer.ECPServiceReference
{
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace = "http://htb.ecp.or.at/v2/intranetx/WS/WsInkasso.asmx", ConfigurationName = "ECPServiceReference.WsNewInkassoSoap")]
    public interface WsNewInkassoSoap
    {
        [OperationContractAttribute(Action = "http://htb.ecp.or.at/v2/intranetx/WS/WsInkasso.asmx/CreateNewAkt", ReplyAction = "*")]
        CreateNewAktResponse CreateNewAkt(CreateNewAktRequest request);

        [OperationContractAttribute(Action = "http://htb.ecp.or.at/v2/intranetx/WS/WsInkasso.asmx/GetAktStatus", ReplyAction = "*")]
        GetAktStatusResponse GetAktStatus(GetAktStatusRequest request);
    }
}
