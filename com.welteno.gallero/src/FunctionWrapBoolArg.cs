namespace com.welteno.gallero
{
	public delegate void FunctionWrapBoolArg(bool bArg);
}
