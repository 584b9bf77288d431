/*
 * Deserializes a stored enum as its raw underlying int, read from the "value__" entry, and returns
 * that boxed int, or null if reading fails; serializing writes nothing.
 */
using System;
using System.Runtime.Serialization;


/* Surrogate classes are used when an enum is changed */
namespace com.welteno.gallero
	{
	public class HzAlignSurrogate: ISerializationSurrogate
		{
        public void GetObjectData(Object oObj, SerializationInfo oInfo, StreamingContext oContext)
        {
        }

        public Object SetObjectData(Object oObj, SerializationInfo oInfo, StreamingContext oContext, ISurrogateSelector oSelector)
			{
			try
				{
				   // "value__" is the name of an enum's backing field, so the stored number is
				   // read whatever the enum's current members are.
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
