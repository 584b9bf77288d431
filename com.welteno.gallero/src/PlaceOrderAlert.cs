/*
 * Shows order alerts as small pop-up windows that slide up from the bottom-right corner of the
 * working area, stack, wait, then slide down and close. ShowAlert can be called from any thread:
 * it posts the message with BeginInvoke to the single PlaceOrderAlertHome, which StartAlertHome
 * creates on its own background thread. EnqueueMessage queues the message and starts a 200 ms
 * timer, and Tm_Tick turns every queued message into a PlaceOrderAlert. Each alert gets a slot
 * number and a layer, and the slot sets how far above the bottom it comes to rest. While on screen
 * an alert redraws its order status after each order-store notification, and when it leaves it
 * raises AlertNumberChange and AlertDown so the other alerts of its layer renumber and move down.
 */
namespace com.welteno.gallero {
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    
    [Serializable]
    public class PlaceOrderAlertHome:
        Phoenix {
        /// <summary>
        /// Bundles the arguments of one ShowAlert call, so they can pass through BeginInvoke as one
        /// argument and wait in the queue as one item.
        /// </summary>
        private class AlertData {

            public string sMessage2;

            public string sMessage;

            public string sKey;

            public string sTitle;

            public bool bIsBuy;

            public AlertData(string sMessage, string sKey, bool bIsBuy = false, string sTitle = null, string sMessage2 = null) {

                try {

                    this.sMessage = sMessage;

                    this.sKey = sKey;

                    this.bIsBuy = bIsBuy;
                    this.sTitle = sTitle;
                    this.sMessage2 = sMessage2;
                } catch (Exception e) {
                    com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
                }
            }                                               
        }
        
        /// <summary>
        /// Has the signature of EnqueueMessage, so ShowAlert can have EnqueueMessage run on the
        /// home form's thread.
        /// </summary>
        private delegate void EnqueueMessageHandler(AlertData oData);

        /// <summary>
        /// Both events carry a layer number, and each alert ignores events for layers other than
        /// its own.
        /// </summary>
        public delegate void PopUpDown(int iLayer);

        public delegate void PopUpNumberChange(int iLayer);

        public event PopUpDown OnAlertDown;

        public event PopUpNumberChange OnAlertNumberChange;

        /// <summary>
        /// Set by AlertHomeInside on the background thread. Until then it is null, and ShowAlert
        /// discards any message it is given.
        /// </summary>
        private static PlaceOrderAlertHome PRI_oAlertHome = null;

        /// <summary>
        /// Written by EnqueueMessage and emptied by Tm_Tick. Both run on the home form's thread,
        /// one through BeginInvoke and the other through a Forms timer.
        /// </summary>
        private Queue<AlertData> PRI_oQueue = new Queue<AlertData>();

        /// <summary>
        /// Runs once per batch: Tm_Tick turns it off, and EnqueueMessage turns it back on when the
        /// next message arrives.
        /// </summary>
        private Timer PRI_oTm;

        /// <summary>
        /// Slot of the newest alert within the current layer, counted from 1. An alert's top comes
        /// to rest at WorkingArea.Bottom - Height * slot, so slot 1 sits lowest.
        /// </summary>
        private int PRI_iAlertSlNo;

        /// <summary>
        /// Goes up each time the slot count passes the configured stack size, and goes back to 0
        /// when it reaches 1000.
        /// </summary>
        private int PRI_iAlertLayers = 0;
        
        /// <summary>
        /// Holds the alerts that have not yet started to slide down. TmStayDelayTick and
        /// DestroyInBetween remove them.
        /// </summary>
        public List<PlaceOrderAlert> PUB_oLastAlert = new List<PlaceOrderAlert>();

        public PlaceOrderAlertHome() {

            try {
                PRI_oTm = new Timer();
                PRI_oTm.Interval = 200;
                PRI_oTm.Tick += new EventHandler(this.Tm_Tick);
            } catch (Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
                
            }
            
        }

        /// <summary>
        /// The timer is stopped before base disposal so that Tm_Tick does not fire on a disposed
        /// form.
        /// </summary>
        protected override void Dispose(bool bDisposing) {

			try {
                PRI_oTm.Enabled = false;
				base.Dispose(bDisposing);
			} catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
		}

        /// <summary>
        /// BeginInvoke only posts the call, so the caller does not wait for the alert to be built
        /// or shown.
        /// </summary>
        public static void ShowAlert(string sMessage, string sKey, string sTitle, string sMessage2, bool bIsBuy = false) {

			try {
                if (PRI_oAlertHome != null) {
                    PRI_oAlertHome.BeginInvoke(new EnqueueMessageHandler(PRI_oAlertHome.EnqueueMessage), new AlertData(sMessage, sKey, bIsBuy, sTitle, sMessage2));
                }
			} catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
		}

        /// <summary>
        /// Gives the new form its slot and layer before showing it. Example with
        /// PlaceOrderAlertStack 3 and fresh counters: the first three alerts get slots 1 to 3 of
        /// layer 0. The fourth alert gets slot 1 of layer 1, so it comes to rest at the same height
        /// as the first alert.
        /// </summary>
        private void ShowAlertInternal(AlertData oData) {

			try {
                
                if (oData == null) {
                    return;
                }

                // The PlaceOrderAlert constructor adds the form to the order store's notify list.
                var oForm = new PlaceOrderAlert();
                this.PUB_oLastAlert.Add(oForm);
                this.PRI_iAlertSlNo++;
                if(PRI_iAlertSlNo > AppMain.PUB_oGlobalOptions.PlaceOrderAlertStack) {
                    PRI_iAlertSlNo = 1;
                    PRI_iAlertLayers++;
                    if (PRI_iAlertLayers == 1000) {
                        PRI_iAlertLayers = 0;
                    }
                }
                // SetDetails has to run before the window is shown, because sliding up and the
                // later cleanup use the slot, layer and home form set there.
                oForm.SetDetails(this, this.PRI_iAlertSlNo, this.PRI_iAlertLayers, oData.sKey, oData.sTitle, oData.sMessage, oData.sMessage2, oData.bIsBuy);
                // SHOWNOACTIVATE shows the pop-up without taking focus from the window the user is
                // working in.
                // user32 is missing under Mono on Linux: there the pop-up is shown the plain way.
                try { User32Local.ShowWindow(oForm.Handle, (int)User32Local.ShowWindowCommand.SHOWNOACTIVATE); } catch (TypeLoadException) { oForm.Show(); }

			} catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
		}

        /// <summary>
        /// The timer is stopped first, then the whole queue is drained in this one tick. A burst of
        /// messages that arrives within 200 ms therefore appears together.
        /// </summary>
        private void Tm_Tick(object oSender, EventArgs oArgs) {

			try {
                PRI_oTm.Enabled = false;

                while (PRI_oQueue.Count > 0) {
                    ShowAlertInternal(PRI_oQueue.Dequeue());
                }
			} catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
		}

        /// <summary>
        /// The thread is a background thread, so it does not keep the process running after the
        /// main threads end.
        /// </summary>
        public static void StartAlertHome() {

			try {
                if (PRI_oAlertHome == null) {
                    System.Threading.Thread oThr = new System.Threading.Thread(AlertHomeInside);
                    oThr.IsBackground = true;
                    oThr.Start();
                }
			} catch (Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
		}

		/// <summary>
		/// The home form is created on this thread, so its BeginInvoke targets and its timer ticks
		/// are handled here. The alert forms it creates also belong to this thread.
		/// </summary>
		private static void AlertHomeInside() {

			try {
                PRI_oAlertHome = new PlaceOrderAlertHome();
                PRI_oAlertHome.Select();
                PRI_oAlertHome.Focus();
                AppMain.RunMessageLoop();
            } catch (Exception e) {

                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// The queue holds at most three times the stack size, and the oldest messages are dropped
        /// first. Example: with a stack of 4 the cap is 12. With 12 already waiting, one is
        /// dequeued and then the new one is added.
        /// </summary>
        private void EnqueueMessage(AlertData oData) {

			try {
                int iMaxCount = AppMain.PUB_oGlobalOptions.PlaceOrderAlertStack * 3;
                
                while (PRI_oQueue.Count >= iMaxCount) {

                    PRI_oQueue.Dequeue();
                }

                PRI_oQueue.Enqueue(oData);

                // The timer is only started when it is idle, so messages that arrive while it runs
                // do not push back the pending tick.
                if(!PRI_oTm.Enabled) {
                    PRI_oTm.Enabled = true;
                }
			} catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
		}

        /// <summary>
        /// Sends the event to every subscribed alert, and each alert checks the layer itself.
        /// </summary>
        public void AlertDown(int iLayer) {

			try {
                if (OnAlertDown != null) {
                    OnAlertDown(iLayer);
                }
			} catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// When an alert of the current layer leaves, the slot counter goes down so the next alert
        /// takes a lower slot. The counter never goes below 0. Example: the counter is 3, one alert
        /// leaves, the counter becomes 2, and the next alert gets slot 3 again.
        /// </summary>
        public void AlertNumberChange(int iLayer) {

			try {
                if (PRI_iAlertLayers == iLayer) {
                    PRI_iAlertSlNo = (PRI_iAlertSlNo - 1);

                    if (PRI_iAlertSlNo < 0) {
                        PRI_iAlertSlNo = 0;
                    }
                }

                if (OnAlertNumberChange != null) {
                    OnAlertNumberChange(iLayer);
                }
			} catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
		}
	}

	[Serializable]
	public class PlaceOrderAlert:
		Phoenix, INotification, IUpdateSettings {

        /// <summary>
        /// A number of stay-delay timer ticks, read from AutoLiqAlertStayDelay when the alert is
        /// built. It is not a time in milliseconds: the timer interval is 1 ms, but Forms timers
        /// tick more slowly than that.
        /// </summary>
        private readonly int STAYDELAY;

        /// <summary>
        /// Field ids passed to OrderRecord.Get.
        /// </summary>
        private const int BASKET_NOTIFY_TYPE = 27;

        private const int ORDER_REJECT_REASON = 66;

        private const int ORDER_COMPLETION_STATUS = 67;

        private Timer PRI_oTmUnPop;

        private Timer PRI_oTmPop;

        private Timer PRI_oTmStayDelay;

        private RichTextBox PRI_oTxtBottom;

        private System.ComponentModel.IContainer components;

        private bool PRI_bIsBuy;

        /// <summary>
        /// Ticks counted so far in the stay phase.
        /// </summary>
        private int PRI_iCount;

        private int PRI_iLayer;

        /// <summary>
        /// How many pixels the alert has slid down so far.
        /// </summary>
        private int PRI_iHeight;

        private int PRI_iSerialNo;

        /// <summary>
        /// Becomes true once the slide-up reaches its target, and becomes false again when the slot
        /// changes. OnPopUpDown only moves the alert while this is false.
        /// </summary>
        private bool PRI_bSetPosition = false;

        /// <summary>
        /// These guards stop DestroyInBetween from unwiring events, or raising AlertNumberChange or
        /// AlertDown, a second time after TmStayDelayTick has already done so.
        /// </summary>
        private bool PRI_bUnwiredEvents = false;

        private bool PRI_bAlertDown = false;

        private string PRI_sKey;

        private string PRI_sHeader;

        /// <summary>
        /// A flag that says the status needs redrawing. OnGenNotify sets it, and UpdateStatus
        /// clears it on the next status-timer tick.
        /// </summary>
        private bool PRI_bStatus;

        private Timer PRI_oTmStatus;

        /// <summary>
        /// GetStatus sets this for rejected and failed orders, whose reason text needs more room.
        /// OnActivated clears it.
        /// </summary>
        private bool PRI_bAdjustHeight;

        private PlaceOrderAlertHome PRI_oAlertHome;
        
        public string Key {
            get { return this.PRI_sKey; }
        }

        /// <summary>
        /// The alert joins the order store's notify list here and leaves it in DestroyInBetween.
        /// </summary>
        public PlaceOrderAlert() {

            try {
                this.InitializeComponent();
                this.STAYDELAY = AppMain.PUB_oGlobalOptions.AutoLiqAlertStayDelay;
                
                AppMain.PUB_oOrderStore.AddToNotifyList(this);
                
            } catch(Exception e) {
                
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Always returns false.
        /// </summary>
        public bool SetDuplicateText() {

            try {

                return false;

            } catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
                return false;
            }
        }

        /// <summary>
        /// base.Dispose is also called in the catch block, so base disposal still runs if disposing
        /// the components throws.
        /// </summary>
        protected override void Dispose(bool bDisposing) {
            
			try {
                this.PRI_oAlertHome = null;

                if(bDisposing && components != null) {
                    components.Dispose();
                }

                base.Dispose(bDisposing);
            } catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
                base.Dispose(bDisposing);
            }
        }


        #region Windows Form Designer generated code

        private void InitializeComponent() {
            
            this.components = new System.ComponentModel.Container();
            this.PRI_oTmUnPop = new Timer(this.components);
            this.PRI_oTmPop = new Timer(this.components);
            this.PRI_oTmStayDelay = new Timer(this.components);

            this.PRI_oTxtBottom = new RichTextBox();

            this.PRI_oTmStatus = new Timer(this.components);

            SuspendLayout();

            // 
            // PRI_oTmUnPop
            // 
            this.PRI_oTmUnPop.Interval = 1;
            this.PRI_oTmUnPop.Tick += new EventHandler(this.TmUnPopTick);
            // 
            // PRI_oTmPop
            // 
            this.PRI_oTmPop.Interval = 1;
            this.PRI_oTmPop.Tick += new EventHandler(this.TmPopTick);
            // 
            // PRI_oTmStayDelay
            // 
            this.PRI_oTmStayDelay.Interval = 1;
            this.PRI_oTmStayDelay.Tick += new EventHandler(this.TmStayDelayTick);
            
            // 
            // PRI_oTxtBottom
            // 
            this.PRI_oTxtBottom.BackColor = Color.FromArgb(64, 64, 64);
            this.PRI_oTxtBottom.BorderStyle = BorderStyle.None;
            this.PRI_oTxtBottom.Dock = DockStyle.Fill;
            this.PRI_oTxtBottom.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oTxtBottom.ForeColor = Color.LightPink;
            this.PRI_oTxtBottom.Location = new Point(0, 0);
            this.PRI_oTxtBottom.Name = "PRI_oTxtBottom";
            this.PRI_oTxtBottom.ReadOnly = true;
            this.PRI_oTxtBottom.ScrollBars = RichTextBoxScrollBars.None;
            this.PRI_oTxtBottom.Size = new Size(186, 34);
            this.PRI_oTxtBottom.TabIndex = 0;
            this.PRI_oTxtBottom.TabStop = false;
            this.PRI_oTxtBottom.Text = "";

            this.PRI_oTmStatus.Interval = 1;
            this.PRI_oTmStatus.Tick += new EventHandler(this.TmStatusTick);


            this.BackColor = Color.FromArgb(64, 64, 64);
            this.ClientSize = new Size(186, 34);
            this.Controls.Add(this.PRI_oTxtBottom);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PlaceOrderAlert";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Order";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmClosing);
            this.VisibleChanged += new EventHandler(this.FrmVisibleChanged);
            ResumeLayout(false);
        }

        #endregion                                                                                 
        
        /// <summary>
        /// Sets the text box background to the buy or sell colour, chosen by the side given in
        /// SetDetails.
        /// </summary>
        public void UpdateSettings() {

            try {
                if(this.PRI_bIsBuy) {
                    this.PRI_oTxtBottom.BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
                } else {
                    this.PRI_oTxtBottom.BackColor = AppMain.PUB_oGlobalOptions.SellColor;
                }
            } catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

		/// <summary>
		/// Returns an empty string when the key is not in the order store. For a completed order it
		/// returns the readable completion text, and otherwise it returns the raw value of field
		/// BASKET_NOTIFY_TYPE.
		/// </summary>
		public string GetStatus(out bool bAdjustHeight) {
            bAdjustHeight = false;

			try {
                OrderRecord oOrderRec;

                if(!AppMain.PUB_oOrderStore.Contains(this.PRI_sKey, out oOrderRec)) {
                    return string.Empty;
                }

                if(AppMain.PUB_oOrderStore.IsCompleted(this.PRI_sKey)) {
                    return GetCompleteStatus(oOrderRec, out bAdjustHeight);
                } 
                        
                return oOrderRec.Get(BASKET_NOTIFY_TYPE);
            } catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
                return string.Empty;
            }
		}

        /// <summary>
        /// Returns null once DestroyInBetween has cleared the key.
        /// </summary>
        public string GetToken() {

			try {
                return this.PRI_sKey;
			} catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Only sets the flag. The text is rebuilt on the next 100 ms status tick, so many
        /// notifications for the same key lead to one redraw.
        /// </summary>
        public void OnGenNotify(NotifyMsg oMsg) {

            try {
                if(oMsg.sKey != this.PRI_sKey) {
                    return; 
                }
                
                this.PRI_bStatus = true;
            } catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Turns a completion code into readable text. Example: "C" on an order whose trade route
        /// is "manual" gives "Manually Cancelled". Codes "R" and "FA" add the reject reason and ask
        /// for a taller window, and any code not listed gives an empty string.
        /// </summary>
        private string GetCompleteStatus(OrderRecord oOrder, out bool bAdjustHeight) {

            bAdjustHeight = false;
            string sRetVal;

            try {
                var sStatus = oOrder.Get(ORDER_COMPLETION_STATUS);
                
                switch(sStatus) {
                    case "F":
                        sRetVal = "Filled";
                        break;
                    
                    case "PFBC":
                        sRetVal = "Partially Filled, Balance Cancelled";
                        break;
                    case "PFBR":
                        sRetVal = "Partially Filled, Balance Rejected";
                        break;
                    case "PFBF":
                        sRetVal = "Partially Filled, Balance Failed";
                        break;
                    case "C":
                        if(oOrder.GetTradeRoute() == "manual") {
                            sRetVal = "Manually Cancelled";
                        } else {
                            sRetVal = "Cancelled";
                        }
                        break;
                    
                    case "R":
                        bAdjustHeight = true;
                        sRetVal = "Rejected - " + oOrder.Get(ORDER_REJECT_REASON);
                        break;
                    case "S":
                        sRetVal = "Stopped";
                        break;
                    
                    case "FA":
                        bAdjustHeight = true;
                        sRetVal = "Failed - " + oOrder.Get(ORDER_REJECT_REASON);
                        break;
                    
                    case "U":
                        sRetVal = "Unknown";
                        break;
                    
                    case "TUI":
                        sRetVal = "Trade Under Investigation";
                        break;
                    
                    
                    
                    case "SYS":
                        sRetVal = "System rejected the request";
                        break;

                    
                    case "OCOC":
                        sRetVal = "OCO Cancelled";
                        break;
                    default:
                        sRetVal = string.Empty;
                        break;
                }
                
            } catch (Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
                sRetVal = string.Empty;
            }

            return sRetVal;
        }

        /// <summary>
        /// The text is the header line, a new line, then the status. The flag is cleared
        /// afterwards, so the text is only rebuilt after a new notification.
        /// </summary>
        private void UpdateStatus() {

			try {
                if(this.PRI_bStatus) {
                    this.PRI_oTxtBottom.Text = this.PRI_sHeader + Environment.NewLine + this.GetStatus(out this.PRI_bAdjustHeight);
                    
                    this.PRI_bStatus = false;
                }
			} catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
		}

        /// <summary>
        /// The alert is shown without being activated, so this runs when the user activates it, for
        /// example by clicking it.
        /// </summary>
        protected override void OnActivated(EventArgs oArgs) {

            try {
                base.OnActivated(oArgs);
                // Grows the window once, to 1.9 times the text box height. Example: a text box 34
                // high gives a client height of 64, since 64.6 is cut to 64. Because the text box
                // fills the form, it grows too, and clearing the flag stops it from growing again
                // on every later activation.
                if(this.PRI_bAdjustHeight) {
                    this.PRI_bAdjustHeight = false;
                    this.ClientSize = new Size(this.ClientSize.Width, (int) (this.PRI_oTxtBottom.Height * 1.90));
                }
            } catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Subscribes to the home form's events, sets the text colour by side, draws the status at
        /// once, then turns on status polling every 100 ms.
        /// </summary>
        public void SetDetails(PlaceOrderAlertHome oAlertHome, int iSerialNo, int iLayer, string sKey, string sTitle, string sText, string sStatus, bool bIsBuy) {

            try {
                this.PRI_iSerialNo = iSerialNo;
                this.PRI_iLayer = iLayer;
                this.PRI_oAlertHome = oAlertHome;
                this.PRI_oAlertHome.OnAlertDown += new PlaceOrderAlertHome.PopUpDown(this.OnPopUpDown);

                this.PRI_oAlertHome.OnAlertNumberChange += new PlaceOrderAlertHome.PopUpNumberChange(this.OnSerialNumberChange);
                this.PRI_bIsBuy = bIsBuy;
                if(bIsBuy) {
                    this.PRI_oTxtBottom.ForeColor = AppMain.PUB_oGlobalOptions.BuyColor;
                } else {
                    this.PRI_oTxtBottom.ForeColor = AppMain.PUB_oGlobalOptions.SellColor;
                }
                this.PRI_sKey = sKey;
                this.PRI_sHeader = sText;
                this.Text = sTitle;
                this.PRI_bStatus = true;
                UpdateStatus();

                this.PRI_oTmStatus .Interval = 100;
                this.PRI_oTmStatus.Enabled = true;
            } catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        
		/// <summary>
		/// Every remaining alert in the layer steps down one slot, whatever its position relative
		/// to the one leaving, and slot 1 stays at 1. Clearing PRI_bSetPosition lets OnPopUpDown
		/// move the alert down.
		/// </summary>
		private void OnSerialNumberChange(int iLayer) {

			try {
                if(this.PRI_iLayer != iLayer) {
                    return;
                }
                this.PRI_iSerialNo = (this.PRI_iSerialNo - 1);
                if(this.PRI_iSerialNo == 0) {
                    this.PRI_iSerialNo = 1;
                }
                this.PRI_bSetPosition = false;
			} catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
		}

        /// <summary>
        /// Moves this alert down 2 pixels each time another alert of its layer slides down, so the
        /// stack follows the one leaving. It does not move while it is sliding itself, once its
        /// position is set, or within 2 pixels of the working-area bottom.
        /// </summary>
        private void OnPopUpDown(int iLayer) {
            
            try {
                if(this.PRI_iLayer != iLayer) {
                    return;
                }

                if(this.PRI_oTmUnPop.Enabled || this.PRI_oTmPop.Enabled) {
                    return;	
                }

                if(this.PRI_bSetPosition == false) {
                    if(this.Bottom < SystemInformation.WorkingArea.Bottom - 2) {
                        this.Top = this.Top + 2;
                    }
                }
            } catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Moves the alert up 2 pixels per tick until its top reaches WorkingArea.Bottom - Height *
        /// slot, then puts it exactly there and starts the stay delay. Example: with a bottom at
        /// 1040, a height of 60 and slot 2, the target is 920, which takes 60 ticks from the
        /// starting top of 1040.
        /// </summary>
        private void TmPopTick(object oSender, EventArgs oArgs) {
           
            try {
                if(this.Top > SystemInformation.WorkingArea.Bottom - (this.Height * this.PRI_iSerialNo)) {
                    this.Top = this.Top - 2;
                } else {
                    this.Top = SystemInformation.WorkingArea.Bottom - (this.Height * this.PRI_iSerialNo);
                    this.PRI_bSetPosition = true;
                    this.PRI_oTmPop.Enabled = false;

                    this.PRI_oTmStayDelay.Enabled = true;
                }
            } catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Runs on any close. It stops all timers, clears the key so later notifications no longer
        /// match, and leaves the order store's notify list.
        /// </summary>
        private void DestroyInBetween() {

            try {
                this.PRI_oTmPop.Enabled = false;
                this.PRI_oTmUnPop.Enabled = false;
                this.PRI_oTmStayDelay.Enabled = false;
                this.PRI_oTmStatus.Enabled = false;

                this.PRI_bStatus = false;

                this.PRI_sKey = null;
                
                AppMain.PUB_oOrderStore.RemoveFromNotifyList(this);

                // The flags keep events from being unwired twice, and AlertNumberChange and
                // AlertDown from being raised twice, when the stay-delay path already did this work.
                if(this.PRI_bUnwiredEvents == false) {
                    this.PRI_oAlertHome.OnAlertDown -= new PlaceOrderAlertHome.PopUpDown(this.OnPopUpDown);
                    this.PRI_oAlertHome.OnAlertNumberChange -= new PlaceOrderAlertHome.PopUpNumberChange(this.OnSerialNumberChange);

                    this.PRI_bUnwiredEvents = true;
                    this.PRI_oAlertHome.AlertNumberChange(this.PRI_iLayer);
                }
                // Removing an alert that TmStayDelayTick already removed leaves the list
                // unchanged.
                this.PRI_oAlertHome.PUB_oLastAlert.Remove(this);
                if(this.PRI_bAlertDown == false) {
                    this.PRI_oAlertHome.AlertDown(this.PRI_iLayer);
                    this.PRI_bAlertDown = true;
                }
            } catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Slides the alert down 2 pixels per tick, but pauses while the cursor is strictly inside
        /// the window. During the first Height pixels it raises AlertDown on every tick, so the
        /// other alerts of its layer move down with it.
        /// </summary>
        private void TmUnPopTick(object oSender, EventArgs oArgs) {

            try {
                if(Cursor.Position.Y > this.Top) {
                    if(Cursor.Position.Y < this.Bottom) {
                        if(Cursor.Position.X > this.Left) {
                            if(Cursor.Position.X < this.Right) {
                                return;
                            }
                        }
                    }
                }

                // The alert closes once its top has passed the primary monitor's height, which
                // means it is off screen.
                if(this.Top < SystemInformation.PrimaryMonitorSize.Height) {
                    this.PRI_iHeight = this.PRI_iHeight + 2;
                    this.Top = this.Top + 2;
                    if(this.PRI_iHeight <= this.Height) {
                        this.PRI_oAlertHome.AlertDown(this.PRI_iLayer);
                        this.PRI_bAlertDown = true;
                    }
                } else {
                    this.PRI_oTmUnPop.Enabled = false;
                    this.PRI_oTmStatus.Enabled = false;
                    this.Close();
                }
            } catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Ends the stay after more than STAYDELAY ticks. It ends earlier if the bottom is more
        /// than 5 pixels below the working area, for example after OnPopUpDown has pushed the alert
        /// down.
        /// </summary>
        private void TmStayDelayTick(object oSender, EventArgs oArgs) {
            try {
                this.PRI_iCount = this.PRI_iCount + 1;
                
                if(this.PRI_iCount > this.STAYDELAY || this.Bottom > SystemInformation.WorkingArea.Bottom + 5) {
                    this.PRI_oAlertHome.OnAlertDown -= new PlaceOrderAlertHome.PopUpDown(this.OnPopUpDown);

                    this.PRI_oAlertHome.OnAlertNumberChange -= new PlaceOrderAlertHome.PopUpNumberChange(this.OnSerialNumberChange);
                    this.PRI_bUnwiredEvents = true;
                    this.PRI_oTmStayDelay.Enabled = false;
                    this.PRI_iCount = 0;
                    this.PRI_iHeight = 0;
                    // AlertNumberChange is raised only after this alert has unsubscribed, so the
                    // alert does not renumber itself.
                    this.PRI_oAlertHome.AlertNumberChange(this.PRI_iLayer);
                    this.PRI_oAlertHome.PUB_oLastAlert.Remove(this);
                    // Starts the slide-down, which closes the form at the end.
                    this.PRI_oTmUnPop.Enabled = true;
                }
			} catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
		}

        /// <summary>
        /// Runs the cleanup for every way of closing, including the close button of the tool
        /// window. The close is not cancelled.
        /// </summary>
        private void FrmClosing(object oSender, System.ComponentModel.CancelEventArgs oArgs) {
            
            try {
                this.DestroyInBetween();
            } catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Places the window right-aligned with its top at the working-area bottom, just out of
        /// view. It then makes it topmost without activating it and starts the slide-up.
        /// </summary>
        private void FrmVisibleChanged(object oSender, EventArgs oArgs) {

            try {
                SetDesktopLocation(SystemInformation.WorkingArea.Right - this.Size.Width, SystemInformation.WorkingArea.Bottom);

                User32Local.SetWindowPos((int)(IntPtr)this.Handle, User32Local.HWND_TOPMOST, Left, Top, Width, Height, (int)User32Local.SetWindowPosFlags.DoNotActivate);

                this.PRI_oTmPop.Enabled = true;
            } catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        /// <summary>
        /// Polls every 100 ms. UpdateStatus only changes the text when a notification has set the
        /// flag.
        /// </summary>
        private void TmStatusTick(object oSender, EventArgs oArgs) {

            try {
                this.UpdateStatus();
            } catch(Exception e) {
                com.welteno.gallero.AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
	}
}
