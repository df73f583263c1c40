/*
 * Library exception that carries a message and a numeric code. The text is given directly, copied
 * from another exception, or looked up by code in OmoExceptionMessages and filled in with
 * string.Format. A code with no dictionary entry yields empty text, so Message falls back to the
 * base text. ErrorCode stays 0 for constructors that take no code.
 */
using Oracle.Management.Omo;
using System;
using System.Collections.Generic;
using System.Text;
using ZalraNia.Localization;

namespace Oracle.Management.Omo
{
    [Serializable]    
    public sealed class OmoException : System.ApplicationException
    {
       
        public string m_message = null;
        public int m_errorCode;
        public int m_OracleErrorCode = -1;

        public OmoException()
        {
            m_message="";
        }
    

        /// <summary>
        /// Only the message of exc is copied. exc is not passed to the base constructor, so
        /// InnerException stays null, and a null exc throws NullReferenceException.
        /// </summary>
        public OmoException(Exception exc)
        {
            m_message = exc.Message;                             
        }

        public OmoException(string excMessage)
        {
            m_message=excMessage;
        }
        public OmoException(string excMessage,int errorCode)
        {
            m_message=excMessage;
            m_errorCode = errorCode;
        }

        /// <summary>
        /// strParameters fills {0}, {1} and so on; for example, Table {0} missing with { "EMP" }
        /// gives Table EMP missing. A null or empty array leaves the placeholders untouched.
        /// </summary>
        public OmoException(int nErrorcode, String[] strParameters)
        {
            String strErrormessage;
            String strBaseErrormessage = OmoExceptionMessages.GetLocalizedMessage(nErrorcode);
            
			if (strParameters != null && strParameters.Length > 0) 
            {								
               strErrormessage = string.Format(strBaseErrormessage, strParameters);
            }
			else
            {
                strErrormessage = strBaseErrormessage;
            }       

            m_message = FormatErrorMsg(strErrormessage, nErrorcode);
            m_errorCode = nErrorcode;
        }

        /// <summary>
        /// A null or empty stored message falls back to base.Message.
        /// </summary>
        public override string Message
        {
            get
            {
                if (m_message == null || m_message.Length==0)
                {
                    return base.Message;
                }
                else
                {
                    return m_message;
                }                
            }
        }

        public int ErrorCode
        {
            get { return m_errorCode; }
        }

        private static String FormatErrorMsg(String strErrmsg, int nErrcode)
        {
            StringBuilder sErrormsg = new StringBuilder();
            sErrormsg.Append(strErrmsg);
            return sErrormsg.ToString(); 
        }

    }

    /// <summary>
    /// This class manages access to the omoErrormessages resource
    /// </summary>
    internal class OmoExceptionMessages
    {
        //Dictionary of error messages using errorcode value as key
        internal static Dictionary<int, string> ErrorList = new Dictionary<int, string>()
         {
            {ErrRes.PARAMETER_TYPE_NOT_SUPPORTED, LocalizedResources.OmoExceptionUnsupportedDatatype},
            {-1452, LocalizedResources.OmoExceptionInternalError},
            {-1457, LocalizedResources.OmoExceptionOperationNotSupported},
            {ErrRes.QRY_PARAM_NULL_EMPTY, LocalizedResources.OmoExceptionParamterEmpty},
            {ErrRes.OBJECT_DELETED, LocalizedResources.OmoExceptionObjectDoesnotExist},
            {ErrRes.NOT_SUPPORTED_IN_THIS_VERSION, LocalizedResources.OmoExceptionNotSupportedInThisVersion}
         };

        /// <summary>
        /// Returns string.Empty for a code absent from ErrorList instead of throwing.
        /// </summary>
        internal static string GetLocalizedMessage(int errorCode)
        {
            string strmsg = string.Empty;
            if (ErrorList.ContainsKey(errorCode))
            {
                strmsg = ErrorList[errorCode];
            }
            return strmsg;
        }
    }//class
}//namespace
