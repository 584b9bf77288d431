namespace com.prideren.omne.om
{
    using System;

    ///<summary>    
    ///    Fixed set of meters used by the infrastructure.           
    ///</summary>  
    public class OMDeviceMeters : OMMeters
    {
        protected internal long PRO_lSrvcCount;
        protected internal long PRO_lUnsrvcCount;

        /// <summary>  Create a new set of meters. </summary>

        public OMDeviceMeters()
        {
            initOMDeviceMeters();
        }

        /// <summary>
        /// Copy constructor. It copies the two counts and the creation time from oMeters, which
        /// must not be null.
        /// </summary>
        public OMDeviceMeters(OMDeviceMeters oMeters)
        {
            // The default DateTime is overwritten at once by the source meters' creation time.
            DateTime oCreationTime = new DateTime();

            oCreationTime = oMeters.OMgetCreationTime();
            PRO_lSrvcCount = oMeters.OMgetSrvcCount();
            PRO_lUnsrvcCount = oMeters.OMgetUnsrvcCount();

            PRO_oCreationTime = oCreationTime;
        }

        ///<summary>   Internal method used the RTS.     
        ///</summary>   
        public virtual long OMgetSrvcCount()
        {
            return PRO_lSrvcCount;
        }

        ///<summary>   Internal method used the RTS.     
        ///</summary>   
        public virtual void OMincSrvcCount()
        {
            PRO_lSrvcCount++;
        }


        ///<summary>   Internal method used the RTS.     
        ///</summary>   
        public virtual long OMgetUnsrvcCount()
        {
            return PRO_lUnsrvcCount;
        }

        ///<summary>   Internal method used the RTS.     
        ///</summary>   
        public virtual void OMincUnsrvcCount()
        {
            PRO_lUnsrvcCount++;
        }

        ///<summary>      Reset the meters.
        ///</summary>   
        public override void OMreset()
        {
            // Both local counts are cleared before the base meters are reset.
            PRO_lSrvcCount = 0;
            PRO_lUnsrvcCount = 0;
            base.OMreset();
        }

        protected internal virtual void initOMDeviceMeters()
        {
            PRO_lSrvcCount = 0;
            PRO_lUnsrvcCount = 0;
        }
    }
}
