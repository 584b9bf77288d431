namespace com.welteno.gallero
{
	public delegate void FunctionWrapSArg(string sArg);
}
