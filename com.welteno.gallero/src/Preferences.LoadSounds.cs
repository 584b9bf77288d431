/*
 * Fills the preferences form's tree of sound events from the sound file paths stored in a
 * GlobalOptions object. LoadSounds clears the tree, then builds three bold group nodes (Orders,
 * General, Price), each holding one child per event. Each child passes its option's path to
 * GetSoundInfo, which returns a FileInfo only for an existing file. A child that gets a file keeps
 * it in its Tag and shows image 1; a child without one shows image 2. When all groups are in
 * place, the tree is expanded, its first node selected and the tree passed to
 * Phoenix.LocalizeTree, and any exception is logged rather than thrown.
 */
using System;
using System.Configuration.Install;
using System.Drawing;
using System.IO;
using System.Management;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing.Text;
namespace com.welteno.gallero
{
	public partial class Preferences : KeyForm // 09281135 changed to "public" so that other classes can reference it as type
	{
		/// <summary>
		/// Rebuilds the whole tree on every call from the values in oOptions, so it can be called
		/// again to show changed options.
		/// </summary>
		private void LoadSounds(GlobalOptions oOptions)
		{
			try
			{
				// Clearing first keeps a second call from adding a second copy of every group.
				PRI_oTvEvents.Nodes.Clear();
				
				
				/////// ORDERS
				TreeNode oNode = new TreeNodeEx2("Orders");
				// Name is set to the display text, so a node can be looked up by its label through
				// the Nodes collection's key lookup.
				oNode.Name = oNode.Text;
				// Group headers get a bold copy of the font; every child node below is set back to
				// the form's regular font.
				oNode.NodeFont = new Font(this.Font, FontStyle.Bold);
				
				
				TreeNode oCNode = new TreeNodeEx2("New order placed");
				oNode.Nodes.Add(oCNode);
				oCNode.NodeFont = this.Font;
				oCNode.Name = oCNode.Text;
				
			
				
				// Each child reads its own option property; only this call ties the node's label
				// to the setting it shows.
				FileInfo oFileInfo = GetSoundInfo(oOptions.PlaceOrderAlertSound); 
				
				// When there is no usable file, Tag is never set, so code that reads a child's Tag
				// must handle null.
				if (oFileInfo != null) 
				{
					oCNode.Tag = oFileInfo;
					// Image 1 marks a child that has an existing sound file and image 2 one
					// without; the same pattern repeats for every child below.
					oCNode.ImageIndex = 1; oCNode.SelectedImageIndex = 1;
				} 
				else 
				{
					oCNode.ImageIndex = 2; oCNode.SelectedImageIndex = 2;
				}
				
				
				oCNode = new TreeNodeEx2("New order failed before sending to exchange");
				oNode.Nodes.Add(oCNode);
				
				oCNode.NodeFont = this.Font;
				oCNode.Name = oCNode.Text;
				
				oFileInfo = GetSoundInfo(oOptions.RejRMSAlertSound); 
				
				if (oFileInfo != null) 
				{
					oCNode.Tag = oFileInfo;
					oCNode.ImageIndex = 1; oCNode.SelectedImageIndex = 1;
				} 
				else 
				{
					oCNode.ImageIndex = 2; oCNode.SelectedImageIndex = 2;
				}
				
				
				oCNode = new TreeNodeEx2("New order rejected by exchange");
				oNode.Nodes.Add(oCNode);
				oCNode.NodeFont = this.Font;
				oCNode.Name = oCNode.Text;
				
				oFileInfo = GetSoundInfo(oOptions.RejExchangeAlertSound); 
				
				if (oFileInfo != null) 
				{
					oCNode.Tag = oFileInfo;
					oCNode.ImageIndex = 1; oCNode.SelectedImageIndex = 1;
				} 
				else 
				{
					oCNode.ImageIndex = 2; oCNode.SelectedImageIndex = 2;
				}
				
				// This label reads OrderAlertSound, not a property with a matching name, so the
				// pairing must be kept as written when editing.
				oCNode = new TreeNodeEx2("Modify or cancel failed");
				oNode.Nodes.Add(oCNode);
				
				oCNode.NodeFont = this.Font;
				oCNode.Name = oCNode.Text;
				
				
				oFileInfo = GetSoundInfo(oOptions.OrderAlertSound); 
				
				if (oFileInfo != null) 
				{
					oCNode.Tag = oFileInfo;
					oCNode.ImageIndex = 1; oCNode.SelectedImageIndex = 1;
				} 
				else 
				{
					oCNode.ImageIndex = 2; oCNode.SelectedImageIndex = 2;
				}
				
				oCNode = new TreeNodeEx2("Order filled");
				oNode.Nodes.Add(oCNode);
				
				oCNode.NodeFont = this.Font;
				oCNode.Name = oCNode.Text;
				
				
				oFileInfo = GetSoundInfo(oOptions.FillAlertSound); 
				
				if (oFileInfo != null) 
				{
					oCNode.Tag = oFileInfo;
					oCNode.ImageIndex = 1; oCNode.SelectedImageIndex = 1;
				} 
				else 
				{
					oCNode.ImageIndex = 2; oCNode.SelectedImageIndex = 2;
				}
				oCNode = new TreeNodeEx2("Order canceled");
				oNode.Nodes.Add(oCNode);
				
				oCNode.NodeFont = this.Font;
				oCNode.Name = oCNode.Text;
				
				oFileInfo = GetSoundInfo(oOptions.CancelOrderAlertSound); 
				
				if (oFileInfo != null) 
				{
					oCNode.Tag = oFileInfo;
					oCNode.ImageIndex = 1; oCNode.SelectedImageIndex = 1;
				} 
				else 
				{
					oCNode.ImageIndex = 2; oCNode.SelectedImageIndex = 2;
				}
				// Each group is added to the tree only after all its children are attached.
				PRI_oTvEvents.Nodes.Add(oNode);
				
				/////// GENERAL
				
				
				oNode = new TreeNodeEx2("General");
				oNode.Name = oNode.Text;
				// The Orders header's bold font comes from the form's Font, while this one and
				// Price's come from the tree's Font; they look the same only if the two fonts
				// match.
				oNode.NodeFont = new Font(PRI_oTvEvents.Font, FontStyle.Bold);
				
				
				oCNode = new TreeNodeEx2("Admin Message");
				oNode.Nodes.Add(oCNode);
				oCNode.NodeFont = this.Font;
				oCNode.Name = oCNode.Text;
				oFileInfo = GetSoundInfo(oOptions.AdminAlertSound); 
				
				if (oFileInfo != null) 
				{
					oCNode.Tag = oFileInfo;
					oCNode.ImageIndex = 1; oCNode.SelectedImageIndex = 1;
				} 
				else 
				{
					oCNode.ImageIndex = 2; oCNode.SelectedImageIndex = 2;
				}
				
				oCNode = new TreeNodeEx2("RMS Warning");
				oNode.Nodes.Add(oCNode);
				oCNode.NodeFont = this.Font;
				oCNode.Name = oCNode.Text;
				
				oFileInfo = GetSoundInfo(oOptions.RMSWarningSound); 
				
				if (oFileInfo != null) 
				{
					oCNode.Tag = oFileInfo;
					oCNode.ImageIndex = 1; oCNode.SelectedImageIndex = 1;
				} 
				else 
				{
					oCNode.ImageIndex = 2; oCNode.SelectedImageIndex = 2;
				} 
				
				oCNode = new TreeNodeEx2("Account auto liquidated");
				oNode.Nodes.Add(oCNode);
				oCNode.NodeFont = this.Font;
				oCNode.Name = oCNode.Text;
				
				oFileInfo = GetSoundInfo(oOptions.AutoLiqAlertSound); 
				
				if (oFileInfo != null) 
				{
					oCNode.Tag = oFileInfo;
					oCNode.ImageIndex = 1; oCNode.SelectedImageIndex = 1;
				} 
				else 
				{
					oCNode.ImageIndex = 2; oCNode.SelectedImageIndex = 2;
				} 
				
				oCNode = new TreeNodeEx2("Red accounts in RMS alert threshold");
				oNode.Nodes.Add(oCNode);
				oCNode.NodeFont = this.Font;
				oCNode.Name = oCNode.Text;
				
				oFileInfo = GetSoundInfo(oOptions.RMSThBrAlertSound); 
				
				if (oFileInfo != null) 
				{
					oCNode.Tag = oFileInfo;
					oCNode.ImageIndex = 1; oCNode.SelectedImageIndex = 1;
				} 
				else 
				{
					oCNode.ImageIndex = 2; oCNode.SelectedImageIndex = 2;
				} 
				
				oCNode = new TreeNodeEx2("Yellow accounts in RMS warning threshold");
				oNode.Nodes.Add(oCNode);
				oCNode.NodeFont = this.Font;
				oCNode.Name = oCNode.Text;
				
				oFileInfo = GetSoundInfo(oOptions.RMSThBrWarningSound); 
				
				if (oFileInfo != null) 
				{
					oCNode.Tag = oFileInfo;
					oCNode.ImageIndex = 1; oCNode.SelectedImageIndex = 1;
				} 
				else 
				{
					oCNode.ImageIndex = 2; oCNode.SelectedImageIndex = 2;
				}
				
				oCNode = new TreeNodeEx2("Yellow LED indicating slow computer");
				oNode.Nodes.Add(oCNode);
				oCNode.NodeFont = this.Font;
				oCNode.Name = oCNode.Text;
				
				oFileInfo = GetSoundInfo(oOptions.LEDYellowAlertSound); 
				
				if (oFileInfo != null) 
				{
					oCNode.Tag = oFileInfo;
					oCNode.ImageIndex = 1; oCNode.SelectedImageIndex = 1;
				} 
				else 
				{
					oCNode.ImageIndex = 2; oCNode.SelectedImageIndex = 2;
				}
				
				PRI_oTvEvents.Nodes.Add(oNode);
				
				////// PRICE
				
				oNode = new TreeNodeEx2("Price");
				oNode.Name = oNode.Text;
				oNode.NodeFont = new Font(this.PRI_oTvEvents.Font, FontStyle.Bold);
				
				
				oCNode = new TreeNodeEx2("High price reached");
				oNode.Nodes.Add(oCNode);
				oCNode.NodeFont = this.Font;
				oCNode.Name = oCNode.Text;
				
				oFileInfo = GetSoundInfo(oOptions.PriceUpAlertSound); 
				
				if (oFileInfo != null) 
				{
					oCNode.Tag = oFileInfo;
					oCNode.ImageIndex = 1; oCNode.SelectedImageIndex = 1;
				} 
				else 
				{
					oCNode.ImageIndex = 2; oCNode.SelectedImageIndex = 2;
				} 
				
				oCNode = new TreeNodeEx2("Low price reached");
				oNode.Nodes.Add(oCNode);
				oCNode.NodeFont = this.Font;
				oCNode.Name = oCNode.Text;
				
				oFileInfo = GetSoundInfo(oOptions.PriceDownAlertSound); 
				
				if (oFileInfo != null) 
				{
					oCNode.Tag = oFileInfo;
					oCNode.ImageIndex = 1; oCNode.SelectedImageIndex = 1;
				} 
				else 
				{
					oCNode.ImageIndex = 2; oCNode.SelectedImageIndex = 2;
				}
				
				PRI_oTvEvents.Nodes.Add(oNode);
					
				
				
				// Expanding shows every event at once. Nodes[0] is the Orders group because it was
				// added first.
				this.PRI_oTvEvents.ExpandAll();
				this.PRI_oTvEvents.SelectedNode = this.PRI_oTvEvents.Nodes[0];
				
				
				// Localization runs last, so it sees the complete tree with all three groups and
				// their children.
				Phoenix.LocalizeTree(this.PRI_oTvEvents);
			}
			catch (Exception ex)
			{
				// An exception ends the build early; groups already added to the tree stay there,
				// and the one being built is dropped.
				AppMain.PUB_oCommonFuns.addToLog(ex);
			}
		}
		
		/// <summary>
		/// Returns null for a null or empty path, a path that File.Exists rejects, or an exception
		/// while building the FileInfo, which is logged. For example, "" returns null at once and
		/// never reaches the file system.
		/// </summary>
		private static FileInfo GetSoundInfo(string sSoundFile)
		{
			try
			{
				if (string.IsNullOrEmpty(sSoundFile))
					return null;
				    
				// File.Exists also returns false for a directory path, so a folder is treated like
				// a missing file.
				if (File.Exists(sSoundFile) == false)
					return null;
				
				return new FileInfo(sSoundFile);
			}
			catch (Exception ex)
			{
				AppMain.PUB_oCommonFuns.addToLog(ex);
				
				return null;
			}
		}
		
		private void SetUserLanguage(string sLangCode)
		{
		}
	}
}
