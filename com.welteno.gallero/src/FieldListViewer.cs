namespace com.welteno.gallero 
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using System.Collections.ObjectModel;

	[Serializable]
	public class KeyedCollectionEx<TKey, TItem> : KeyedCollection<TKey, TItem>
	{
		private Func<TItem, TKey> PRI_oGetKey;

		/// <summary>
		/// No longer necessary if .NET 4 is targeted
		/// </summary>
		public bool TryGetValue(TKey oKey, out TItem oItem)
		{
			if (this.Items.Count == 0)
			{
				oItem = default(TItem);
				return false;
			}

			if (this.Dictionary == null)
			{
				if (this.Contains(oKey))
				{
					oItem = this[oKey];
					return true;
				}
				oItem = default(TItem);
				return false;
			}
			return (this.Dictionary.TryGetValue(oKey, out oItem));
		}

		/// <summary>
		/// A null comparer uses the default equality comparer; threshold 0 builds the key
		/// dictionary on the first add, so it is null only while empty.
		/// </summary>
		public KeyedCollectionEx(Func<TItem, TKey> oGetKey):base(null, 0)
		{
			PRI_oGetKey = oGetKey;
		}

		/// <summary>
		/// Without a key delegate every item gets default(TKey).
		/// </summary>
		protected override TKey GetKeyForItem(TItem oItem)
		{
			if (PRI_oGetKey != null)
			{
				return PRI_oGetKey(oItem);
			}

			return default(TKey);
		}

		/// <summary>
		/// Sort the collection by _sProperty_ 
		/// </summary>
		/// <param name="sProperty">Name of the property inside
		/// TItem class that will be used to sort...</param>
		public void Sort(string sProperty)
		{
			// Reorders the backing list in place; key lookups map keys to items, not positions, so
			// they stay valid.
			var oList = this.Items as List<TItem>;

			// A null or empty name leaves the order unchanged.
			if (string.IsNullOrEmpty(sProperty)) return;

			if (oList != null)
			{
				var oComparer = new ObjectComparer<TItem>(sProperty);
				oList.Sort(oComparer);
			}
		}
	}//end of KeyedCollectionEx class...


	/// <summary>
	/// Pass in T, which object type do you want to sort...
	/// </summary>
	public class ObjectComparer<T> : Comparer<T>
	{
		private PropertyInfo oPropertyInfo;

		public ObjectComparer(PropertyInfo oPi)
		{
			oPropertyInfo = oPi; //it could be a null reference...
		}

		/// <summary>
		/// Created this object in order to sort the return 'T' object... 
		/// </summary>
		/// <param name="sProperty">Name of the property inside
		/// TItem class that will be used to sort...</param>
		public ObjectComparer(string sProperty)
		{
			oPropertyInfo = typeof(T).GetProperty(sProperty); //could be a null reference...
		}

		public override int Compare(T ox, T oy)
		{
			int iComparison;

			// An unknown property name makes every pair compare equal.
			if(oPropertyInfo == null)
				return 0;

			if( ox == null && oy == null )
				return 0;

			// Null items sort before non-null ones.
			if(ox == null)
				return -1;

			if(oy == null)
				return 1;

			var oValue1 = oPropertyInfo.GetValue(ox, null) as IComparable;
			var oValue2 = oPropertyInfo.GetValue(oy, null);

			// A null or non-IComparable left value sorts before a non-null right value and equal to a
			// null one; CompareTo gets the raw right value, so both must be the same comparable type.
			if (oValue1 == null)
				return oValue2 == null ? 0 : -1;

			if((iComparison = oValue1.CompareTo(oValue2)) == 0)
				return iComparison;

			return iComparison;
		}
	}//end of ObjectComparer class...
}
