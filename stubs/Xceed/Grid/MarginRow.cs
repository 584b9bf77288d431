// Part of the stand-in for the Xceed Grid control (a small replacement written from 007's calls):
// the empty rows a detail grid shows above and below itself (its TopMargin and BottomMargin).
namespace Xceed.Grid
{
    internal sealed class MarginRow : Row
    {
        public MarginRow()
        {
            Height = 4;
        }

        private MarginRow(MarginRow template) : base(template)
        {
        }

        protected internal override Row CreateInstance()
        {
            return new MarginRow(this);
        }

        protected override bool DefaultCanBeCurrent { get { return false; } }
    }
}
