using System;
using System.Drawing;
using System.Windows.Forms;
using AxSTOCKCHARTXLib;

namespace com.welteno.gallero
{
    /// <summary>
    /// The chart window's chart area: the StockChartX control (PRI_oChart) filling it, and under
    /// it a strip (PRI_oBottom) in the chart's bottom gradient colour that SetBottom shows while
    /// the chart has not yet drawn its data and hides once it has.
    /// </summary>
    public class ChartX : UserControl
    {
        public AxStockChartX PRI_oChart;
        public Panel PRI_oBottom;

        public ChartX()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public void SetBottom(bool bVisible)
        {
            try
            {
                if (PRI_oBottom.Visible != bVisible)
                {
                    PRI_oBottom.Visible = bVisible;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void InitializeComponent()
        {
            this.PRI_oChart = new AxStockChartX();
            this.PRI_oBottom = new Panel();
            this.SuspendLayout();
            // 
            // PRI_oChart
            // 
            this.PRI_oChart.Dock = DockStyle.Fill;
            this.PRI_oChart.Name = "PRI_oChart";
            this.PRI_oChart.TabIndex = 0;
            // 
            // PRI_oBottom
            // 
            this.PRI_oBottom.BackColor = Color.Black;
            this.PRI_oBottom.Dock = DockStyle.Bottom;
            this.PRI_oBottom.Height = 20;
            this.PRI_oBottom.Name = "PRI_oBottom";
            // 
            // ChartX
            // 
            this.Controls.Add(this.PRI_oChart);
            this.Controls.Add(this.PRI_oBottom);
            this.Name = "ChartX";
            this.ResumeLayout(false);
        }
    }
}
