/*
 * Declares the interfaces that let callers reach implementing types without knowing them:
 * filtering, logging and request checks, property exchange, grid and splitter layout, notification
 * and order callbacks, contract and product population, saved-window state and timer handling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.ServiceProcess;
using System.Security;
using System.Security.Cryptography;
using System.Management;
using System.IO.Compression;
using System.Web;



namespace com.welteno.gallero
{
	public interface IFilter
	{
		/// <summary>
		/// The false default for bCancel applies only to calls made through an IFilter reference;
		/// an implementation's own parameter default is ignored there.
		/// </summary>
		void ApplyFilter (ArrayList oFilter, FilterTypes oType, bool bCancel = false);
	}

	public interface ICommonImpls
	{
		void addToLog (Exception oException);
		/// <summary>
		/// Every implementation must assign sError before returning, as the out modifier requires.
		/// </summary>
		int doInitialCheck (com.prideren.omne.om.OMNM oMnm, com.prideren.omne.om.OMRequest oReq, out string sError);
	}

	public interface IExtractable
	{
		/// <summary>
		/// Properties travel as an untyped ArrayList in both directions, so element types are
		/// checked only at run time.
		/// </summary>
		ArrayList ExtractProps ();
		void InstillProps (ArrayList oList);
	}

	public interface IGridColumnResizable
	{
		void RepositionColumns ();
	}

	public interface IMissNotification
	{
		void OnMissNotify (List<string> sKeys);
	}

	public interface IMissToOtherStore
	{
		void OnMissToOtherStore (string sToken);
	}

	public interface INotification
	{
		string GetToken ();
		void OnGenNotify (NotifyMsg oNotify);
	}

	public interface IOCOConfirm
	{
		bool IsOCO ();
	}

	public interface IOrderNotify
	{
		void UpdateOrder (string sOrderId, object oTag);
	}

	public interface IPopulateContract
	{
		void ContractAdded (object sToken);
		void ContractRemoved (object sToken, string sText);
	}

	/// <summary>
	/// Collects what a window exposes for persistence: title, containment, full-screen state,
	/// restore bounds and the auto-save schedule.
	/// </summary>
	public interface ISavable
	{
		SvData GetExtendedData ();
		string GetWindowCount ();
		string GetTextForVer86orOlder ();
		string Title { get; }
		bool TitleUserDefined { get; }
		bool Contained { get; set; }
		string GetAutoSaveFileName ();
		bool GetAutoSaveEnabled ();
		int GetAutoSavePeriod ();
		bool GetAutoSaveDailyEnabled ();
		int GetAutoSaveDailySpan ();
		int GetAutoSaveDayToRun ();
   		bool GetAutoSaveAppend ();
		bool FullScreen { get; }
		int FullScreenIndex { get; }
		Rectangle GetRestoreRect ();
		void SetAsASavedWindow (string sSaveName, bool bSetWindowText = true);
		string GetSaveKey ();
		string GetWindowName ();
		bool GetHideBanner ();
		string ThisKey { get; set; }
		bool DoNotSave ();
	}

	public interface ISplitterResizable
	{
		void RepositionSplitter ();
	}

	public interface IUpdateSettings
	{
		void UpdateSettings ();
	}

	public interface IGrid
	{
		Xceed.Grid.Collections.ColumnList GetColumns ();
		int ColumnZero { get; set; }
		bool IsColumnEditable { get; set; }
		bool RestrictColumns { get; set; }
		int ColumnMax { get; set; }
		void UpdateDetail ();
	}

	/// <summary>
	/// IQBNotify, IOBNotify and ICHNotify declare the same HandleTimer signature as separate types,
	/// so one class can implement all three and, with explicit implementation, give each its own
	/// body.
	/// </summary>
	public interface IQBNotify
	{
		void HandleTimer ();
	}

	public interface IOBNotify
	{
		void HandleTimer ();
	}

	public interface ICHNotify
	{
		void HandleTimer ();
	}

	public interface IPopulateProduct
	{
		void ProductFinished ();
	}

	public interface ITickNotify
	{
		void NotifyResults (string sToken, object oContext);
	}

}
