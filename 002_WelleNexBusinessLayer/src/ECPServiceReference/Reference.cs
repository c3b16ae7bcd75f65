using System.CodeDom.Compiler;
using System.ServiceModel;

namespace WelleNex.BusinessLayer.ECPServiceReference
{
    // Client-Teil der Dienstreferenz zu WsNewInkassoSoap (ASMX-Dienst des ECP, SOAP 1.1, Nachrichten im Namespace des Dienstes)

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "CreateNewAkt", WrapperNamespace = "http://htb.ecp.or.at/v2/intranetx/WS/WsInkasso.asmx", IsWrapped = true)]
    public partial class CreateNewAktRequest
    {
        /// <summary>Der Akt als XML (InkassoAkt.ToXml())</summary>
        [MessageBodyMemberAttribute(Namespace = "http://htb.ecp.or.at/v2/intranetx/WS/WsInkasso.asmx", Order = 0)]
        public string aktXml;

        public CreateNewAktRequest() { }

        public CreateNewAktRequest(string aktXml)
        {
            this.aktXml = aktXml;
        }
    }

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "CreateNewAktResponse", WrapperNamespace = "http://htb.ecp.or.at/v2/intranetx/WS/WsInkasso.asmx", IsWrapped = true)]
    public partial class CreateNewAktResponse
    {
        /// <summary>Die Nummer des neuen Akts</summary>
        [MessageBodyMemberAttribute(Namespace = "http://htb.ecp.or.at/v2/intranetx/WS/WsInkasso.asmx", Order = 0)]
        public int CreateNewAktResult;

        public CreateNewAktResponse() { }

        public CreateNewAktResponse(int CreateNewAktResult)
        {
            this.CreateNewAktResult = CreateNewAktResult;
        }
    }

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "GetAktStatus", WrapperNamespace = "http://htb.ecp.or.at/v2/intranetx/WS/WsInkasso.asmx", IsWrapped = true)]
    public partial class GetAktStatusRequest
    {
        [MessageBodyMemberAttribute(Namespace = "http://htb.ecp.or.at/v2/intranetx/WS/WsInkasso.asmx", Order = 0)]
        public int aktNummer;

        public GetAktStatusRequest() { }

        public GetAktStatusRequest(int aktNummer)
        {
            this.aktNummer = aktNummer;
        }
    }

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "GetAktStatusResponse", WrapperNamespace = "http://htb.ecp.or.at/v2/intranetx/WS/WsInkasso.asmx", IsWrapped = true)]
    public partial class GetAktStatusResponse
    {
        /// <summary>Der Status als XML (InkassoAktStatusResponse)</summary>
        [MessageBodyMemberAttribute(Namespace = "http://htb.ecp.or.at/v2/intranetx/WS/WsInkasso.asmx", Order = 0)]
        public string GetAktStatusResult;

        public GetAktStatusResponse() { }

        public GetAktStatusResponse(string GetAktStatusResult)
        {
            this.GetAktStatusResult = GetAktStatusResult;
        }
    }

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class WsNewInkassoSoapClient : ClientBase<WsNewInkassoSoap>, WsNewInkassoSoap
    {
        /// <summary>Endpunkt aus der Konfiguration des Programms (Vertrag ECPServiceReference.WsNewInkassoSoap)</summary>
        public WsNewInkassoSoapClient() { }

        public CreateNewAktResponse CreateNewAkt(CreateNewAktRequest request)
        {
            return base.Channel.CreateNewAkt(request);
        }

        public GetAktStatusResponse GetAktStatus(GetAktStatusRequest request)
        {
            return base.Channel.GetAktStatus(request);
        }
    }
}
