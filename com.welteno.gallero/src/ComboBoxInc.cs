/*
 * Keeps a combo box's items addressable by string key: a hashtable maps each key to the ItemObject
 * shown in the list, so items can be added, removed and selected by key and the selected key read
 * back. Add, Remove and Clear change the table and the list together so they stay in step.
 */
using System;
using System.Collections.Generic;
using Xceed.UI;

namespace com.welteno.gallero
{
    public class ComboBoxInc : ComboBoxEx
    {
        System.Collections.Hashtable PRI_oValues = new System.Collections.Hashtable();

        public ComboBoxInc()
        {
            try
            {
                PRI_bApplyOnChange = false;

            }
            catch (Exception _oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(_oEx);
            }
        }

        public void Add(string sKey, string sValueOfKey)
        {
            // A duplicate key is ignored, so the first value added for a key is kept.
            if (!PRI_oValues.Contains(sKey))
            {
                ItemObject _oItem = new ItemObject(sKey, sValueOfKey);
                PRI_oValues.Add(sKey, _oItem);
                this.Items.Add(_oItem);
            }
        }

        public void Remove(ItemObject oItem)
        {
            if (PRI_oValues.Contains(oItem.Key))
            {
                PRI_oValues.Remove(oItem.Key);
                this.Items.Remove(oItem);
            }
        }

        public void Clear()
        {
            PRI_oValues.Clear();
            this.Items.Clear();
        }

        public void SelectItem(string sKey)
        {
            // An unknown key leaves the current selection unchanged.
            if (PRI_oValues.Contains(sKey))
            {
               
                ItemObject _oItem = PRI_oValues[sKey] as ItemObject;
                this.SelectedItem = _oItem;
            }
        }

        public string SelectedKey
        {
            get
            {
                ItemObject _oItem = this.SelectedItem as ItemObject;
                if (_oItem != null) return _oItem.Key;
                // Null when nothing is selected or the selection is not an ItemObject.
                return null;
            }
        }
    }
}
