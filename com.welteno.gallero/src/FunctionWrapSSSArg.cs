namespace com.welteno.gallero
{
	public delegate void FunctionWrapSSSArg(string sArg1, string sArg2, string sArg3);
}
