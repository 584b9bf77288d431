/*
 * Deserializes a stored enum value as its raw underlying int from the "value__" entry, returning a
 * boxed int or null when reading fails; serializing through it writes nothing.
 */
using System;
using System.Runtime.Serialization;

/* Surrogate classes are used when an enum is changed */

namespace com.welteno.gallero
	{
	public class SortDirSurrogate: ISerializationSurrogate
		{
        public void GetObjectData(Object oObj, SerializationInfo oInfo, StreamingContext oContext)
        {
        }

        public Object SetObjectData(Object oObj, SerializationInfo oInfo, StreamingContext oContext, ISurrogateSelector oSelector)
			{
			try
				{
				   // Reading the backing field by name lets old data load even if the enum's
				   // members were renamed.
				   int iValue = (int) oInfo.GetValue("value__", typeof(int));

				   return iValue;
				}
			catch
				{
				return null;
				}
			}
		}
}
