/*
 * Keeps a list of Observer objects and a changed flag; notifyObservers calls each observer's
 * update only if setChanged was called since the last notification, and it clears the flag as it
 * does so.
 */
using com.prideren.omne.om;
using System;
using System.Collections;

namespace com.prideren.omne.om
{

public class Observable
{
	private bool changed;
	private System.Collections.ArrayList oObserverList;

	public Observable()
	{
		oObserverList = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList());
	}

	public virtual void addObserver(Observer o)
	{
		Observable PRO_ObservableThis = this;
		lock (PRO_ObservableThis)
		{
			if (o == null)
			{
				throw new System.NullReferenceException();
			}

			// Duplicates are ignored, so each observer gets one update per notification.
			if (!oObserverList.Contains(o))
			{
				oObserverList.Add(o);
			}
		}
	}

	public virtual void deleteObserver(Observer oObs)
	{
		Observable PRO_ObservableThis = this;
		lock (PRO_ObservableThis)
		{
			if (oObserverList.Contains(oObs))
			{
				oObserverList.Remove(oObs);
			}
		}
	}

	public virtual void notifyObservers()
	{
		notifyObservers(null);
	}

	public virtual void notifyObservers(object arg)
	{
		object[] arrLocal;

		// The snapshot is taken and the flag cleared under the lock, then update runs outside it
		// in reverse registration order, so observers may add or remove observers without changing
		// the current round.
		lock (this)
		{
			if (!changed)
			{
				return;
			}

			arrLocal = oObserverList.ToArray();
			clearChanged();
		}

		for (int i = arrLocal.Length - 1; i >= 0; i--)
		{
			((Observer)arrLocal[i]).update(this, arg);
		}
	}

	public virtual void deleteObservers()
	{
		Observable PRO_ObservableThis = this;
		lock (PRO_ObservableThis)
		{
			int iSize = oObserverList.Count;
			oObserverList.RemoveRange(0, iSize);
		}
	}

	protected internal virtual void setChanged()
	{
		Observable PRO_ObservableThis = this;
		lock (PRO_ObservableThis)
		{
			changed = true;
		}
	}

	protected internal virtual void clearChanged()
	{
		Observable PRO_ObservableThis = this;
		lock (PRO_ObservableThis)
		{
			changed = false;
		}
	}

	public virtual bool hasChanged()
	{
		Observable PRO_ObservableThis = this;
		lock (PRO_ObservableThis)
		{
			return changed;
		}
	}

	public virtual int countObservers()
	{
		Observable PRO_ObservableThis = this;
		lock (PRO_ObservableThis)
		{
			return oObserverList.Count;
		}
	}
}
}
