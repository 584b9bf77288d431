using System;

namespace com.prideren.omne.om
{
    public class FldComparator : System.Collections.IComparer
    {
     
        public Int32 Compare(Object oOne, Object oTwo)
        {
            OMField oMyField=(OMField) oOne;
            OMField oTheirField=(OMField) oTwo;

            // if field names are not the same return a diff
            if (oMyField.PRO_iFieldId!=oTheirField.PRO_iFieldId)
            {
                return oMyField.PRO_iFieldId-oTheirField.PRO_iFieldId;
            }

            // if both fields are empty return the same
            if (oMyField.PRO_iLen==0 && oTheirField.PRO_iLen==0)
            {
                return 0;
            }

            // if this field is empty and the other isn't, return a diff
            if (oMyField.PRO_iLen==0)
            {
                return -1;
            }

            // if the other field is empty and this one isn't, return a diff
            if (oTheirField.PRO_iLen==0)
            {
                return 1;
            }

            Byte byMyByte,byTheirByte;

            // this field is smaller than the other
            if (oMyField.PRO_iLen<oTheirField.PRO_iLen)
            {
                int iLen=oMyField.PRO_iLen;

                for (int iCtr=0; iCtr<iLen; iCtr++)
                {
                    byMyByte=oMyField.PRO_ayData[oMyField.PRO_iOffSet+iCtr];
                    byTheirByte=oTheirField.PRO_ayData[oTheirField.PRO_iOffSet+iCtr];

                    if (byMyByte!=byTheirByte)
                    {
                        return byMyByte-byTheirByte;
                    }
                }
                return -1;

            }

            // the other field is smaller than this one
            if (oMyField.PRO_iLen>oTheirField.PRO_iLen)
            {
                int iLen=oTheirField.PRO_iLen;

                for (int iCtr=0; iCtr<iLen; iCtr++)
                {
                    byMyByte=oMyField.PRO_ayData[oMyField.PRO_iOffSet+iCtr];
                    byTheirByte=oTheirField.PRO_ayData[oTheirField.PRO_iOffSet+iCtr];

                    if (byMyByte!=byTheirByte)
                    {
                        return byMyByte-byTheirByte;
                    }
                }
                return 1;
            }

            // both fields are the same length (we can use the length from either one)

            for (int iCtr=0; iCtr<oMyField.PRO_iLen; iCtr++)
            {
                byMyByte=oMyField.PRO_ayData[oMyField.PRO_iOffSet+iCtr];
                byTheirByte=oTheirField.PRO_ayData[oTheirField.PRO_iOffSet+iCtr];

                if (byMyByte!=byTheirByte)
                {
                    return byMyByte-byTheirByte;
                }
            }
            
            return 0;
        }
    }
}
