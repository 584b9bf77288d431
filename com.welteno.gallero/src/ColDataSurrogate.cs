/*
 * Casts the object being deserialized to SvColumnData and returns it, or null if the cast fails;
 * GetObjectData is empty, so serializing through this surrogate writes no fields.
 */
using System;
using System.Runtime.Serialization;

namespace com.welteno.gallero
	{
	public class ColDataSurrogate: ISerializationSurrogate
		{
        public void GetObjectData(Object oObj, SerializationInfo oInfo, StreamingContext oContext)
        {
        }

        public Object SetObjectData(Object oObj, SerializationInfo oInfo, StreamingContext oContext, ISurrogateSelector oSelector)
			{
			try
				{
				   // A null oObj passes this cast and comes back as null.
				   SvColumnData oColumn = (SvColumnData)oObj;

				   return oColumn;
				}
			catch
				{
				return null;
				}
			}
		}

}
