/*
 * Shows the fields of an OMNM message as rows in a three-column grid: name, number and data. The
 * constructor runs InitializeComponent first, because InitCommonGrid copies the form's
 * BackgroundImage and Font. It then creates the grid, adds its columns, and sets up editors and
 * handlers before adding the grid to the form. A caller then passes a message to ParseMessage,
 * which rebuilds the rows and scrolls to the first one. Cells use hidden read-only text boxes as
 * editors, and every attempt to leave an edit is cancelled.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using com.prideren.omne.om;

namespace com.welteno.gallero
{
	/// <summary>
	/// The grid is held in PRI_oGrid and is rebuilt row by row on each ParseMessage call.
	/// </summary>
	[Serializable()]
	public class ActualMessage	: KeyForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button PRI_oBnClose;
		private GridEx PRI_oGrid;
		private AlphaText PRI_oTxtData;
		private AlphaText PRI_oTxtField;
		
		#region Constructor Region
		/// <summary>
		/// The calls must run in this order, since each one uses what the previous one made. A
		/// failure is logged, and the form may be left without its grid.
		/// </summary>
		public ActualMessage()
		{
			try
			{
				InitializeComponent();
				IconForm.SetIcon		(this);
				InitCommonGrid			(ref PRI_oGrid);
				InitGrid				();
				InitEvents				();				
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}		
		#endregion

		#region InitCommonGrid Region
		/// <summary>
		/// The grid is passed by ref because this method replaces the reference with a new GridEx.
		/// </summary>
		private void InitCommonGrid(ref GridEx oGrid)
		{
			try
			{
				oGrid							= new GridEx();
				oGrid.Dock						= DockStyle.Fill;
				oGrid.GridLineBackColor			= Color.Transparent;
				oGrid.GridLineColor				= Color.DarkGray;
				oGrid.RowSelectorPane.Visible	= false;
				oGrid.BorderStyle               = BorderStyle.None;
                oGrid.BackgroundImage           = BackgroundImage;
                oGrid.BackgroundImageStyle      = Xceed.Grid.ImageStyle.Stretch;
                oGrid.ForeColor                 = Color.Black;
                oGrid.Font                      = Font;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		#endregion

		#region InitGrid Region
		private void InitGrid()
		{
			try
			{
				// InitEvents reads this header row back as FixedHeaderRows[0] to align its cells.
				PRI_oGrid.FixedHeaderRows.Add(new MgrRow());
				
				ColumnEx	oCol1				= new ColumnEx("Field Name");
				oCol1.Width						= 237;
				oCol1.VerticalAlignment			= Xceed.Grid.VerticalAlignment.Center;
				oCol1.DataComparer				= new CompareString();
				PRI_oGrid.Columns.Add			(oCol1);
				
				ColumnEx	oCol2				= new ColumnEx("Field");
				oCol2.Width						= 78;
				oCol2.HorizontalAlignment		= Xceed.Grid.HorizontalAlignment.Center;
				oCol2.VerticalAlignment			= Xceed.Grid.VerticalAlignment.Center;
				oCol2.DataComparer				= new CompareDecimal();
				// HandleBrindIntoView asks for the sorted rows, so this column's sort decides
				// which row comes first.
				oCol2.SortDirection				= Xceed.Grid.SortDirection.Descending;
				PRI_oGrid.Columns.Add			(oCol2);
				
				ColumnEx	oCol3				= new ColumnEx("Data");
				oCol3.Width						= 400;
				oCol3.VerticalAlignment			= Xceed.Grid.VerticalAlignment.Center;
				oCol3.DataComparer				= new CompareString();
				PRI_oGrid.Columns.Add			(oCol3);	
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}	
		}		
		#endregion	
		#region InitEvents Region
		private void InitEvents()
		{
			try
			{			
				PRI_oGrid.DataRowTemplate.BackColor				= Color.Transparent;			
				PRI_oGrid.DataRowTemplate.Height				= 18;
				PRI_oGrid.DataRowTemplate.CanBeSelected			= false;
				
				// These indexes assume InitGrid has already added exactly the three columns.
				PRI_oGrid.Columns[0].CellEditor					= new Xceed.Grid.Editors.CustomEditor(PRI_oTxtData, "Text", true);
				PRI_oGrid.Columns[1].CellEditor					= new Xceed.Grid.Editors.CustomEditor(PRI_oTxtField, "Text", true);
				PRI_oGrid.Columns[2].CellEditor					= new Xceed.Grid.Editors.CustomEditor(PRI_oTxtData, "Text", true);
				
				// The handler is attached to the template's cells, from which AddNew builds each
				// row.
				foreach(Xceed.Grid.Cell oRows in PRI_oGrid.DataRowTemplate.Cells)
				{				
					oRows.LeavingEdit								+= new Xceed.Grid.LeavingEditEventHandler(oCell_LeavingEdit);
				}

				Xceed.Grid.ColumnManagerRow oCMR				= PRI_oGrid.FixedHeaderRows[0] as Xceed.Grid.ColumnManagerRow;
				foreach(Xceed.Grid.ColumnManagerCell oHeaderCell in oCMR.Cells)
				{
					oHeaderCell.VerticalAlignment				= Xceed.Grid.VerticalAlignment.Bottom;
					oHeaderCell.HorizontalAlignment				= Xceed.Grid.HorizontalAlignment.Left;
				}
                        
				PRI_oGrid.Init();					
				Controls.Add(PRI_oGrid);	
				
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		#endregion	
		#region Dispose Region
		/// <summary>
		/// The owner gets focus back before the form is torn down. If disposing throws, the error
		/// is logged and base.Dispose is called again.
		/// </summary>
		protected override void Dispose( bool bDisposing )
		{
			try
			{
				if(Owner != null)
				{
					Owner.Focus();
				}
				if( bDisposing )
				{
					if(components != null)
					{
						components.Dispose();
					}
				}
				base.Dispose( bDisposing );
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
				base.Dispose(bDisposing);
			}
		}		
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// The Close button sits at y = -100, off the visible area. As CancelButton, it still
		/// closes the form when Escape is pressed.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ActualMessage));
            PRI_oBnClose = new System.Windows.Forms.Button();
            PRI_oTxtData = new com.welteno.gallero.AlphaText();
            PRI_oTxtField = new com.welteno.gallero.AlphaText();
            SuspendLayout();
            // 
            // PRI_oBnClose
            // 
            PRI_oBnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            PRI_oBnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            PRI_oBnClose.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            PRI_oBnClose.Location = new System.Drawing.Point(122, -100);
            PRI_oBnClose.Name = "PRI_oBnClose";
            PRI_oBnClose.Size = new System.Drawing.Size(54, 84);
            PRI_oBnClose.TabIndex = 20;
            PRI_oBnClose.Text = "&Close";
            PRI_oBnClose.Click += this.BnCloseClick;
            // 
            // PRI_oTxtData
            // 
            PRI_oTxtData.AutoSize = false;
            PRI_oTxtData.BackAlpha = 0;
            PRI_oTxtData.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            PRI_oTxtData.BorderStyle = System.Windows.Forms.BorderStyle.None;
            PRI_oTxtData.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            PRI_oTxtData.ForeColor = System.Drawing.Color.Black;
            PRI_oTxtData.Location = new System.Drawing.Point(227, 306);
            PRI_oTxtData.Name = "PRI_oTxtData";
            PRI_oTxtData.ReadOnly = true;
            PRI_oTxtData.SelectAllOnEnter = false;
            PRI_oTxtData.Size = new System.Drawing.Size(145, 14);
            PRI_oTxtData.TabIndex = 21;
            PRI_oTxtData.TabStop = false;
            PRI_oTxtData.Text = "";
            PRI_oTxtData.Visible = false;
            // 
            // PRI_oTxtField
            // 
            PRI_oTxtField.AutoSize = false;
            PRI_oTxtField.BackAlpha = 0;
            PRI_oTxtField.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            PRI_oTxtField.BorderStyle = System.Windows.Forms.BorderStyle.None;
            PRI_oTxtField.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            PRI_oTxtField.ForeColor = System.Drawing.Color.Black;
            PRI_oTxtField.Location = new System.Drawing.Point(224, 332);
            PRI_oTxtField.Name = "PRI_oTxtField";
            PRI_oTxtField.ReadOnly = true;
            PRI_oTxtField.SelectAllOnEnter = false;
            PRI_oTxtField.Size = new System.Drawing.Size(166, 14);
            PRI_oTxtField.TabIndex = 22;
            PRI_oTxtField.TabStop = false;
            PRI_oTxtField.Text = "";
            PRI_oTxtField.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            PRI_oTxtField.Visible = false;
            // 
            // ActualMessage
            // 
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            BackColor = System.Drawing.SystemColors.Window;
            BackgroundImage = (System.Drawing.Image)resources.GetObject("$this.BackgroundImage");
            CancelButton = PRI_oBnClose;
            ClientSize = new System.Drawing.Size(734, 716);
            Controls.Add(PRI_oTxtField);
            Controls.Add(PRI_oTxtData);
            Controls.Add(PRI_oBnClose);
            Name = "ActualMessage";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Actual Message";
            Load += this.FrmLoad;
            ResumeLayout(false);
        }
		#endregion
		#region BnCloseClick Region
		/// <summary>
		/// Runs on a click or on Escape, through CancelButton.
		/// </summary>
		private void BnCloseClick(object oSender, EventArgs oArgs)
		{
			try
			{
				Close();
			}		
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		#endregion
		#region ParseMessage Region
		/// <summary>
		/// For a list of fields [35], where 35 is not in FieldHash, one row is added: "35", "35",
		/// and the data string for field 35.
		/// </summary>
		public void ParseMessage(OMNM oMnm)
		{
			try
			{
				PRI_oGrid.DataRows.Clear();
				IList												oFieldList	= oMnm.OMgetFieldList();
				
				for(int i = 0; i < oFieldList.Count; i ++)
				{
					// This is an unboxing cast. An element that is not a boxed int throws, and the
					// fields after it are not shown.
					int												iFieldNumber		= (int)oFieldList[i];
					Xceed.Grid.DataRow								oRow				= PRI_oGrid.DataRows.AddNew();
					
					if(FieldHash.PUB_oFieldHash.ContainsKey(iFieldNumber))
					{
						oRow.Cells[0].Value									= FieldHash.PUB_oFieldHash[iFieldNumber].ToString();
					}
					else
					{
						oRow.Cells[0].Value									= iFieldNumber.ToString();
					}
					oRow.Cells[1].Value									= iFieldNumber.ToString();
					oRow.Cells[2].Value									= oMnm.OMgetDataString(iFieldNumber, 0);
					oRow.EndEdit											();
				}
				// With an empty field list the grid stays empty and this call changes nothing.
				HandleBrindIntoView();
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}
		#endregion
	
		#region HandleBrindIntoView Region
		private void HandleBrindIntoView()
		{
			try
			{
				Xceed.Grid.Collections.ReadOnlyDataRowList		oDataRowList	= PRI_oGrid.GetSortedDataRows(false);

				// This guard stops an index error when there are no rows.
				if(oDataRowList.Count > 0)
				{
					PRI_oGrid.FirstVisibleRow							= (Xceed.Grid.Row)oDataRowList[0];
				}
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}            
		}
		#endregion
		#region FrmLoad Region
		private void FrmLoad(object oSender, EventArgs oArgs)
		{
		}
		#endregion
		#region oCell_LeavingEdit Region
		/// <summary>
		/// Setting Cancel on every leaving-edit event keeps the cells from taking new values.
		/// </summary>
		private void oCell_LeavingEdit(object oSender,Xceed.Grid.LeavingEditEventArgs oArgs)
		{
			try
			{
				oArgs.Cancel	= true;
			}
			catch(Exception oEx)
			{
				AppMain.PUB_oCommonFuns.addToLog(oEx);
			}
		}	
		#endregion
	}
}
