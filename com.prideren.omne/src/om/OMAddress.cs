/*
 * Describes one network endpoint: an optional name, host, domain and textual address, a port, a
 * numeric type code, a resolved IPAddress and a loopback flag. Each setter rejects bad input by
 * throwing an exception built by OMErrors.OMcreate. A null string or IPAddress, a port outside
 * 0..65535, or a type other than the five codes all throw. A string field can therefore only
 * become non-null through a valid setter. The copy constructor goes through the same setters, and
 * OMgetMachine uses the type code to choose between the address string and the host string.
 */
using System;
using System.Net;

namespace com.prideren.omne.om
{
    public class OMAddress : OMPrimal
    {
        /// <summary>
        /// These are the only values OMsetType accepts; OMgetMachine reacts only to OS_ADDR_TYPE
        /// and HOST_ADDR_TYPE.
        /// </summary>
        public const int NO_ADDR_TYPE = 1;
        public const int OS_ADDR_TYPE = 2;
        public const int HOST_ADDR_TYPE = 3;
        public const int MLB_ADDR_TYPE = 4;
        public const int DMN_ADDR_TYPE = 5;

        private String PRI_sName = null;
        private String PRI_sHost = null;
        private String PRI_sDomain = null;
        private String PRI_sAddress = null;
        /// <summary>
        /// Stays 0 until OMsetPort is called, and 0 also passes the port range check.
        /// </summary>
        private Int32 PRI_iPort = 0;
        /// <summary>
        /// Starts at 0, which is not a valid code, but every constructor replaces it through
        /// OMsetType before returning.
        /// </summary>
        private Int32 PRI_iType = 0;
        private IPAddress PRI_oInetAddr = null;
        /// <summary>
        /// Only OMsetLoopBack changes this, and only to true; no member sets it back to false.
        /// </summary>
        private bool PRI_bLoopBack = false;

        public OMAddress()
        {
            OMsetType(NO_ADDR_TYPE);
        }
        
        /// <summary>
        /// A null host or an out-of-range port throws from inside the constructor, so no half-built
        /// object is returned.
        /// </summary>
        public OMAddress(String sHost, Int32 iPort)
        {
            OMsetHost(sHost);
            OMsetPort(iPort);
            OMsetType(NO_ADDR_TYPE);
        }
        
        /// <summary>
        /// The address string and the IPAddress must both be non-null, because their setters throw
        /// on null.
        /// </summary>
        public OMAddress(String sHost, String sAddress, Int32 iPort,
                         IPAddress oInetAddr)
        {
            OMsetHost(sHost);
            OMsetAddress(sAddress);
            OMsetPort(iPort);
            OMsetType(NO_ADDR_TYPE);
            OMsetInetAddr(oInetAddr);
        }

        /// <summary>
        /// Each getter is checked for null before its setter is called, because the setters throw
        /// on null; fields never set in the source stay null here. Port and type are always copied,
        /// and the loopback flag is not, so the copy starts with it false.
        /// </summary>
        public OMAddress(OMAddress oAddr)
        {
            if (oAddr == null)
            {
                throw OMErrors.OMcreate(OMErrors.OME_NULL_VALUE, this,
                                        "OMAddress");
            }

            if (oAddr.OMgetName() != null)
            {
                OMsetName(oAddr.OMgetName());
            }
            if (oAddr.OMgetHost() != null)
            {
                OMsetHost(oAddr.OMgetHost());
            }
            if (oAddr.OMgetDomain() != null)
            {
                OMsetDomain(oAddr.OMgetDomain());
            }
            if (oAddr.OMgetAddress() != null)
            {
                OMsetAddress(oAddr.OMgetAddress());
            }
            if (oAddr.OMgetInetAddr() != null)
            {
                OMsetInetAddr(oAddr.OMgetInetAddr());
            }
            OMsetPort(oAddr.OMgetPort());
            OMsetType(oAddr.OMgetType());
        }

        public virtual void OMsetName(String sName)
        {
            if (sName == null)
            {
                throw OMErrors.OMcreate(OMErrors.OME_NULL_VALUE, this,
                                        "OMsetName");
            }
            PRI_sName = sName;
        }

        public virtual void OMsetHost(String sHost)
        {
            if (sHost == null)
            {
                throw OMErrors.OMcreate(OMErrors.OME_NULL_VALUE, this,
                                        "OMsetHost");
            }
            PRI_sHost = sHost;
        }

        public virtual void OMsetDomain(String sDomain)
        {
            if (sDomain == null)
            {
                throw OMErrors.OMcreate(OMErrors.OME_NULL_VALUE, this,
                                        "OMsetDomain");
            }
            PRI_sDomain = sDomain;
        }

        public virtual void OMsetAddress(String sAddress)
        {
            if (sAddress == null)
            {
                throw OMErrors.OMcreate(OMErrors.OME_NULL_VALUE, this,
                                        "OMsetAddress");
            }
            PRI_sAddress = sAddress;
        }

        public virtual void OMsetInetAddr(IPAddress oAddr)
        {
            if (oAddr == null)
            {
                throw OMErrors.OMcreate(OMErrors.OME_NULL_VALUE, this,
                                        "OMsetInetAddr");
            }
            PRI_oInetAddr = oAddr;
        }

        /// <summary>
        /// Both ends are inclusive: 0 and 65535 are kept, while -1 or 65536 throw
        /// OME_INVALID_VALUE.
        /// </summary>
        public virtual void OMsetPort(Int32 iPort)
        {
            if (iPort < 0 || iPort > 65535)
            {
                throw OMErrors.OMcreate(OMErrors.OME_INVALID_VALUE, this,
                                        "OMsetPort");
            }
            PRI_iPort = iPort;
        }

        /// <summary>
        /// Only the codes 1 through 5 pass; 0 or 6 throw OME_INVALID_VALUE.
        /// </summary>
        public virtual void OMsetType(Int32 iType)
        {
            if (iType != NO_ADDR_TYPE && iType != OS_ADDR_TYPE &&
                iType != HOST_ADDR_TYPE && iType != MLB_ADDR_TYPE &&
                iType != DMN_ADDR_TYPE)
            {
                throw OMErrors.OMcreate(OMErrors.OME_INVALID_VALUE, this,
                                        "OMsetType");
            }
            PRI_iType = iType;
        }

        public virtual String OMgetName()
        {
            return PRI_sName;
        }

        public virtual String OMgetHost()
        {
            return PRI_sHost;
        }

        public virtual String OMgetDomain()
        {
            return PRI_sDomain;
        }

        public virtual String OMgetAddress()
        {
            return PRI_sAddress;
        }

        public virtual Int32 OMgetPort()
        {
            return PRI_iPort;
        }

        public virtual Int32 OMgetType()
        {
            return PRI_iType;
        }

        public virtual IPAddress OMgetInetAddr()
        {
            return PRI_oInetAddr;
        }
        
        /// <summary>
        /// For an OS-type address this returns the address string, and for a host-type address the
        /// host name. Any other type gives null, and so does a chosen field that was never set.
        /// </summary>
        public virtual String OMgetMachine()
        {
            if (OMgetType() == OS_ADDR_TYPE)
            {
                return OMgetAddress();
            }
            else if (OMgetType() == HOST_ADDR_TYPE)
            {
                return OMgetHost();
            }
            return null;
        }

        public void OMsetLoopBack()
        {
            PRI_bLoopBack = true;
        }

        public bool OMgetLoopBack()
        {
            return PRI_bLoopBack;
        }

        /// <summary>
        /// Concatenating a null field gives empty text between the brackets, for example
        /// name=&lt;&gt;. The IPAddress and the loopback flag are not included.
        /// </summary>
        public override String ToString()
        {
            return "name=<" + PRI_sName + "> " +
                   "host=<" + PRI_sHost + "> " +
                   "domain=<" + PRI_sDomain + "> " +
                   "address=<" + PRI_sAddress + "> " +
                   "port=<" + PRI_iPort + "> " +
                   "type=<" + PRI_iType + ">";
        }
    }
}
