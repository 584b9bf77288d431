namespace com.welteno.gallero
{
	public delegate void FunctionWrapArgs(object oArg1, object oArg2);
}
