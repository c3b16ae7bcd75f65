using System;

namespace WelleNex.BusinessLayer.Access.Code
{
    public class GenericDalException : ApplicationException
    {
        public string QueryCode;

        public GenericDalException()
        {

        }

        public GenericDalException(string message)
            : base(message)
        {
        }
        public GenericDalException(string message, string queryCode)
            : base(message)
        {
            this.QueryCode = queryCode;
        }

        public GenericDalException(string message, Exception innerException, string queryCode)
            : base(message, innerException)
        {
            this.QueryCode = queryCode;
        }

        public override string ToString()
        {
            string ret = "";
            ret = "Betroffene Abfrage:\n" + this.QueryCode + "\n" + "\n";
            ret += base.ToString();
            return ret;
        }
    }
}
