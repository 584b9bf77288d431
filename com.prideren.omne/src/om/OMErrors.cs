using System;
using System.Collections;

namespace com.prideren.omne.om
{
    /// <summary>
    /// Makes OMExceptions. A code is a number; the names below are the ones the parts use, each
    /// given the number of the generic error it stands for.
    /// </summary>
    public class OMErrors
    {
        // generic codes
        public const int OM_SUCCESS = 0;
        public const int OM_CANNOT_OPEN = 1;
        public const int OM_BAD_ARGUMENT = 6;
        public const int OM_NOT_FOUND = 7;
        public const int OM_ALREADY_PRESENT = 8;
        public const int OM_STILL_ENABLED = 9;
        public const int OM_WRONG_STATE = 10;
        public const int OM_NULL_VALUE = 11;
        public const int OM_NOT_ENABLED = 12;
        public const int OM_NOT_PERMITTED = 13;
        public const int OM_UNKNOWN_OBJECT = 14;
        public const int OM_BAD_VALUE = 24;
        public const int OM_IO_ERROR = 1001;
        public const int OM_AUTH_FAILED = 1002;
        public const int OM_SECURITY_ERROR = 1003;
        public const int OM_OBJ_NOT_CREATED = 1004;
        public const int OM_MSG_TOO_LONG = 1005;
        public const int OM_LOCK_TIMED_OUT = 1008;
        public const int OM_CALL_FAILED = 1009;
        public const int OM_INTERNAL_ERROR = 1010;
        public const int OM_OPERATION_FAILED = 1011;

        // streams
        public const int BAD_PORT = OM_BAD_ARGUMENT;
        public const int ILLEGAL_ARG = OM_BAD_ARGUMENT;
        public const int CONNECT_ERROR = OM_CANNOT_OPEN;
        public const int CONN_GROUP_ERROR = OM_CANNOT_OPEN;
        public const int CLOSE_ERROR = OM_IO_ERROR;
        public const int RENEGOTIATION_FAILED = OM_AUTH_FAILED;

        // buffers and pages
        public const int OME_INVALID_VALUE = OM_BAD_ARGUMENT;
        public const int OME_NULL_VALUE = OM_NULL_VALUE;
        public const int OME_INVALID_DEV_REF = OM_NOT_FOUND;
        public const int OME_NO_RELATED_DEVICE = OM_NOT_FOUND;

        // channel and cache
        public const int OM_FAILURE = OM_OPERATION_FAILED;
        public const int OM_WRONG_TYPE = OM_BAD_ARGUMENT;
        public const int OM_INVALID_ARG = OM_BAD_ARGUMENT;
        public const int OM_NULL_ARG = OM_NULL_VALUE;
        public const int OM_DUP_ARG = OM_ALREADY_PRESENT;

        // stream engine
        public const int OMERR_NULL_ARG = OM_NULL_VALUE;
        public const int OMERR_BAD_ARG = OM_BAD_ARGUMENT;
        public const int OMERR_BAD_VALUE = OM_BAD_ARGUMENT;
        public const int OMERR_NOT_FOUND = OM_NOT_FOUND;
        public const int OMERR_OBJ_NOT_FOUND = OM_NOT_FOUND;
        public const int OMERR_DUP_ENTRY = OM_ALREADY_PRESENT;
        public const int OMERR_DUP_OBJ = OM_ALREADY_PRESENT;
        public const int OMERR_ALREADY_FOUND = OM_ALREADY_PRESENT;
        public const int OMERR_OBJ_BUSY = OM_STILL_ENABLED;
        public const int OMERR_FILE_ERROR = OM_IO_ERROR;
        public const int OMERR_ADD_FAILED = OM_OPERATION_FAILED;
        public const int OMERR_REMOVE_FAILED = OM_OPERATION_FAILED;
        public const int OMERR_ENGINE_NOT_STARTED = 2001;
        public const int OMERR_ENGINE_STARTED = 2002;
        public const int OMERR_ENGINE_STOPPING = 2003;
        public const int OMERR_ENGINE_CLEANING = 2004;
        public const int OMERR_BAD_MODE = 2005;
        public const int OMERR_ALREADY_ACTIVE = 2006;
        public const int OMERR_NOT_ACTIVE = 2007;
        public const int OMERR_ALREADY_ENABLED = 2008;
        public const int OMERR_NOT_ENABLED = 2009;
        public const int OMERR_ALREADY_POLLED = 2010;
        public const int OMERR_ALREADY_ASYNC = 2011;

        private static readonly Hashtable PRI_oDescs = new Hashtable();

        static OMErrors()
        {
            PRI_oDescs[OM_SUCCESS] = "success";
            PRI_oDescs[OM_CANNOT_OPEN] = "cannot open or connect";
            PRI_oDescs[OM_BAD_ARGUMENT] = "invalid argument";
            PRI_oDescs[OM_NOT_FOUND] = "not found";
            PRI_oDescs[OM_ALREADY_PRESENT] = "already present";
            PRI_oDescs[OM_STILL_ENABLED] = "still enabled";
            PRI_oDescs[OM_WRONG_STATE] = "wrong state";
            PRI_oDescs[OM_NULL_VALUE] = "null value";
            PRI_oDescs[OM_NOT_ENABLED] = "not enabled";
            PRI_oDescs[OM_NOT_PERMITTED] = "permission denied";
            PRI_oDescs[OM_UNKNOWN_OBJECT] = "unknown object";
            PRI_oDescs[OM_BAD_VALUE] = "invalid value";
            PRI_oDescs[OM_IO_ERROR] = "input/output error";
            PRI_oDescs[OM_AUTH_FAILED] = "authentication failed";
            PRI_oDescs[OM_SECURITY_ERROR] = "security error";
            PRI_oDescs[OM_OBJ_NOT_CREATED] = "object not created";
            PRI_oDescs[OM_MSG_TOO_LONG] = "message too long";
            PRI_oDescs[OM_LOCK_TIMED_OUT] = "lock timed out";
            PRI_oDescs[OM_CALL_FAILED] = "call failed";
            PRI_oDescs[OM_INTERNAL_ERROR] = "internal error";
            PRI_oDescs[OM_OPERATION_FAILED] = "operation failed";
            PRI_oDescs[OMERR_ENGINE_NOT_STARTED] = "engine not started";
            PRI_oDescs[OMERR_ENGINE_STARTED] = "engine already started";
            PRI_oDescs[OMERR_ENGINE_STOPPING] = "engine stopping";
            PRI_oDescs[OMERR_ENGINE_CLEANING] = "engine cleaning";
            PRI_oDescs[OMERR_BAD_MODE] = "wrong mode";
            PRI_oDescs[OMERR_ALREADY_ACTIVE] = "already active";
            PRI_oDescs[OMERR_NOT_ACTIVE] = "not active";
            PRI_oDescs[OMERR_ALREADY_ENABLED] = "already enabled";
            PRI_oDescs[OMERR_NOT_ENABLED] = "not enabled";
            PRI_oDescs[OMERR_ALREADY_POLLED] = "already polled";
            PRI_oDescs[OMERR_ALREADY_ASYNC] = "already asynchronous";
        }

        /// <summary>
        /// The source is an object or, from static methods, a class name.
        /// </summary>
        public static OMException OMcreate(int iCode, object oSource, string sMethod)
        {
            return new OMException(iCode, where(oSource, sMethod));
        }

        /// <summary>
        /// Puts the new code on top of an OMException's chain; any other exception becomes the inner
        /// exception of a new OMException.
        /// </summary>
        public static OMException OMappend(Exception oException, int iCode, object oSource, string sMethod)
        {
            OMException oOMException = oException as OMException;

            if (oOMException == null)
            {
                return new OMException(iCode, where(oSource, sMethod), oException);
            }
            oOMException.OMappend(iCode, where(oSource, sMethod));
            return oOMException;
        }

        public static string OMgetErrorDesc(int iCode)
        {
            string sDesc = (string)PRI_oDescs[iCode];
            return sDesc == null ? "error " + iCode : sDesc;
        }

        private static string where(object oSource, string sMethod)
        {
            string sSource;

            if (oSource == null)
            {
                sSource = "";
            }
            else if (oSource is string)
            {
                sSource = (string)oSource;
            }
            else
            {
                sSource = oSource.GetType().Name;
            }
            return sSource + "." + sMethod;
        }
    }
}
