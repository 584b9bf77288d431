/*
 * Holds a message context, a first and last name and a user type; the constructor sets those four
 * fields and leaves PUB_sMessage null until assigned separately.
 */
namespace com.welteno.gallero
{
    public class MessageParams
    {
        public string PUB_sContext, PUB_sFirstName, PUB_sLastName, PUB_sUserType, PUB_sMessage;
        public MessageParams(string sContext, string sFirstName, string sLastName, string sUserType)
        {
            this.PUB_sContext   = sContext;
            this.PUB_sFirstName = sFirstName;
            this.PUB_sLastName  = sLastName;
            this.PUB_sUserType  = sUserType;
        }
    }
}
