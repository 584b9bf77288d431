namespace OmneExceptions
{
    /// <summary>
    /// Exception string constants of the OmneExceptions assembly; callers name the class only.
    /// </summary>
    public static class ExceptionStrConsts
    {
    }
}
