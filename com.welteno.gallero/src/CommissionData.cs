namespace com.welteno.gallero
{
    /// <summary>
    /// A commission template, or one share level of it, by CommissionPos slot: fee texts and, on a
    /// template, the SortedList of its levels.
    /// </summary>
    public class CommissionData : Data<object, CommissionPos>
    {
    }
}
