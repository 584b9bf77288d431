/*
 * Tree node carrying a Popular flag that survives cloning.
 */
using System.Windows.Forms;

namespace com.welteno.gallero
{
	public class TreeNodeEx : TreeNode
	{
		public TreeNodeEx() : base()
		{
		}

		public TreeNodeEx(string sText) : base(sText)
		{
		}

		bool PRI_bPopular = false;

		public bool Popular
		{
			get
			{
				return PRI_bPopular;
			}
			set
			{
				PRI_bPopular = value;
			}
		}

		/// <summary>
		/// Only base state is copied by TreeNode.Clone, so Popular is copied here.
		/// </summary>
		public override object Clone()
		{
			TreeNodeEx oClone = (TreeNodeEx)base.Clone();
			oClone.Popular = PRI_bPopular;
			return oClone;
		}
	}
}
