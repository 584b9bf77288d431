namespace com.welteno.gallero
{
    /// <summary>
    /// Tag of an order book quantity button: its base quantity and the lot multiplier; the button
    /// adds Value, the base times the multiplier, and shows it as its caption.
    /// </summary>
    public class ButtonTag
    {
        public decimal Base;
        public int Mul;

        public ButtonTag(decimal mBase, int iMul)
        {
            Base = mBase;
            Mul = iMul;
        }

        public decimal Value
        {
            get { return Base * Mul; }
        }

        public override string ToString()
        {
            return Value.ToString("0.##########");
        }
    }
}
