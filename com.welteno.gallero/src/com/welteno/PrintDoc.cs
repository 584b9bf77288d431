/*
 * PrintDocument that holds one bitmap in BitmapToPrint and adds no drawing logic of its own.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace com.welteno
{
	public class PrintDoc : PrintDocument 
	{
		private Bitmap PRI_oBitmap;
		public Bitmap BitmapToPrint
		{
			set
			{
				PRI_oBitmap = value;
			}
			get
			{
				return PRI_oBitmap;
			}
		}
	}
}
