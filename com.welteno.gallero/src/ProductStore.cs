/*
 * Holds product records by string key, plus a separate Hashtable, PUB_oAllProducts, and passes on
 * the end of product loading. OnProductFinish runs the main frame's PopulateProduct on a new
 * thread, so the caller does not wait for it. The static OnAllProductLoaded raises the static
 * OnProductFinished event. Clear empties the Hashtable and the base storage together.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    [Serializable]
    public class ProductStore : CommonStore<string, ProductRecord>
    {
        public static event MethodInvoker OnProductFinished;

        public System.Collections.Hashtable PUB_oAllProducts = new System.Collections.Hashtable(10000);

        public ProductStore()
        {
        }

        public ProductStore(int iSize)
            : base(iSize)
        {

        }

        public void OnProductFinish()
        {
            try
            {
                Thread oThread = new Thread(AppMain.PUB_oMainFrame.PopulateProduct);
                // A background thread does not keep the process alive when the application exits.
                oThread.IsBackground = true;
                oThread.Start();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        public static void OnAllProductLoaded()
        {
            try
            {
                // With no subscribers the event is null, and nothing is raised.
                if (OnProductFinished != null)
                { OnProductFinished(); }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        public override void Clear()
        {
            try
            {
                PUB_oAllProducts.Clear();
                base.Clear();
            }
            catch (Exception ex)
            {

               AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

    }
}
