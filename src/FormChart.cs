/*
 * Shows one detector's temperature, humidity and CO live. Every second the timer locks that slot's
 * Mutex, reads the shared Constants.fData entry into rolling histories and redraws three charts
 * and labels. Closing stops the timer and re-enables the constructor's button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace FireDetector
{
    /// <summary>
    /// chart 화면에 대한 class Design 및 구현
    /// </summary>
    public class FormChart : Form
    {
        private System.Windows.Forms.Button btn;
        /// <summary>
        /// btn_Chart is kept only so FormChart_FormClosing can set its Enabled back to true.
        /// </summary>
        public FormChart(Button btn_Chart, int gwID, int fdID)
        {
            this.btn = btn_Chart;
            this.GWID = gwID;
            this.FDID = fdID;
            InitializeComponent();

            // Indices are zero-based, so one is added for display: gwID 0 and fdID 4 show as 1 and
            // 5.
            this.labelID.Text = "G/W ID : " + (GWID + 1) + ", FireDetector ID : " + (FDID + 1);

            this.timerFormHandler.Enabled = true;
        }

        /// <summary>
        /// FormChart 화면에 대해 종료 처리
        /// </summary>
        private void FormChart_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The timer is stopped first so no Tick runs against the form that Dispose then tears
            // down.
            timerFormHandler.Enabled = false;
            timerFormHandler.Dispose();
            btn.Enabled = true;
            this.Dispose();
        }

        /// <summary>
        /// Fifteen-slot histories, one sample per one-second tick; they start at zero and
        /// DateTime.MinValue, so early charts show those defaults.
        /// </summary>
        double[] dArrayTemp = new double[15];
        double[] dArrayHumid = new double[15];
        int[] iArrayCO = new int[15];
        DateTime[] chartX = new DateTime[15];

        /// <summary>
        /// Timer 함수 처리
        /// </summary>
        private void timerFormHandler_Tick(object sender, EventArgs e)
        {
            // Blocks until this detector's Mutex is free so all three readings come from one
            // update; the ReleaseMutex below must run on this same thread.
            Constants.mtx[GWID, FDID].WaitOne();
            
            // The new value goes in the last slot, then slots 1..14 are copied onto 0..13, so
            // [h0,…,h13,h14] with new value v becomes [h1,…,h13,v,v].
            dArrayTemp[dArrayTemp.Length - 1] = Constants.fData[GWID,FDID].dTemp;
            Array.Copy(dArrayTemp, 1, dArrayTemp,0, dArrayTemp.Length - 1);

            dArrayHumid[dArrayHumid.Length - 1] = Constants.fData[GWID, FDID].dHumid;
            Array.Copy(dArrayHumid, 1, dArrayHumid, 0, dArrayHumid.Length - 1);

            iArrayCO[iArrayCO.Length - 1] = Constants.fData[GWID, FDID].iCO;
            Array.Copy(iArrayCO, 1, iArrayCO, 0, iArrayCO.Length - 1);

            chartX[chartX.Length - 1] = DateTime.Now;            
            Array.Copy(chartX, 1, chartX, 0, chartX.Length - 1);

            chartTemp.Series["Temp"].Points.Clear();
            chartHumid.Series["Humid"].Points.Clear();
            chartCO.Series["CO"].Points.Clear();

            // Stops before the last slot, which only repeats index 13, so 14 points are drawn
            // oldest first.
            for(int i=0; i<dArrayTemp.Length-1; i++)
            {
                chartTemp.Series["Temp"].Points.AddXY(chartX[i].ToString("hh:mm:ss"), dArrayTemp[i]);                
                chartHumid.Series["Humid"].Points.AddXY(chartX[i].ToString("hh:mm:ss"), dArrayHumid[i]);                
                chartCO.Series["CO"].Points.AddXY(chartX[i].ToString("hh:mm:ss"), iArrayCO[i]);                
	        }

            labelTempValue.Text = Constants.fData[GWID,FDID].dTemp.ToString("f2");
            labelHumidValue.Text = Constants.fData[GWID, FDID].dHumid.ToString("f2");
            labelCOValue.Text = Constants.fData[GWID, FDID].iCO.ToString();

            Constants.mtx[GWID,FDID].ReleaseMutex();
        }

        private System.Windows.Forms.StatusStrip statusStripChart;
        private System.Windows.Forms.Panel panelBackChart;
        private System.Windows.Forms.Label labelID;
        private System.Windows.Forms.Label labelTemp;
        private System.Windows.Forms.Label labelHumid;
        private System.Windows.Forms.Label labelCO;
        private System.Windows.Forms.Label labelTempValue;
        private System.Windows.Forms.Label labelHumidValue;
        private System.Windows.Forms.Label labelCOValue;
        private System.Windows.Forms.Label labelChartTemp;
        private System.Windows.Forms.Label labelChartHumid;
        private System.Windows.Forms.Label labelChartCO;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartTemp;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartHumid;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartCO;
        private System.Windows.Forms.Timer timerFormHandler;

        /// <summary>
        /// Zero-based indices into Constants.fData and Constants.mtx, so they must stay below 5 and
        /// 20.
        /// </summary>
        private int GWID;
        private int FDID;

        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 필요한 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea7 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea8 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea9 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend3 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Legend legend4 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Legend legend5 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series4 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series5 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.statusStripChart = new System.Windows.Forms.StatusStrip();
            this.panelBackChart = new System.Windows.Forms.Panel();
            this.labelID = new System.Windows.Forms.Label();
            this.labelTemp = new System.Windows.Forms.Label();
            this.labelTempValue = new System.Windows.Forms.Label();
            this.labelHumid = new System.Windows.Forms.Label();
            this.labelHumidValue = new System.Windows.Forms.Label();
            this.labelCO = new System.Windows.Forms.Label();
            this.labelCOValue = new System.Windows.Forms.Label();
            this.labelChartTemp = new System.Windows.Forms.Label();
            this.labelChartHumid = new System.Windows.Forms.Label();
            this.labelChartCO = new System.Windows.Forms.Label();
            this.chartTemp = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartHumid = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartCO = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.timerFormHandler = new System.Windows.Forms.Timer(this.components);
            this.panelBackChart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartTemp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartHumid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartCO)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStripChart
            // 
            this.statusStripChart.Location = new System.Drawing.Point(0, 718);
            this.statusStripChart.Name = "statusStripChart";
            this.statusStripChart.Size = new System.Drawing.Size(700, 22);
            this.statusStripChart.Text = "statusStrip";
            // 
            // panelBackChart
            // 
            this.panelBackChart.BackColor = System.Drawing.SystemColors.Control;
            this.panelBackChart.Controls.Add(this.labelID);
            this.panelBackChart.Controls.Add(this.labelTemp);
            this.panelBackChart.Controls.Add(this.labelTempValue);
            this.panelBackChart.Controls.Add(this.labelHumid);
            this.panelBackChart.Controls.Add(this.labelHumidValue);
            this.panelBackChart.Controls.Add(this.labelCO);
            this.panelBackChart.Controls.Add(this.labelCOValue);
            this.panelBackChart.Controls.Add(this.labelChartTemp);
            this.panelBackChart.Controls.Add(this.labelChartHumid);
            this.panelBackChart.Controls.Add(this.labelChartCO);
            this.panelBackChart.Controls.Add(this.chartTemp);
            this.panelBackChart.Controls.Add(this.chartHumid);
            this.panelBackChart.Controls.Add(this.chartCO);
            this.panelBackChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBackChart.Location = new System.Drawing.Point(0, 0);
            this.panelBackChart.Name = "panelBackChart";
            this.panelBackChart.Size = new System.Drawing.Size(700, 718);
            // 
            // labelID
            // 
            this.labelID.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.labelID.Location = new System.Drawing.Point(0, 0);
            this.labelID.Size = new System.Drawing.Size(240, 20);
            this.labelID.Text = "G/W ID : 0, FireDetector ID : 0";
            this.labelID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelTemp
            // 
            this.labelTemp.Font = new System.Drawing.Font("굴림", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.labelTemp.Location = new System.Drawing.Point(220, 30);
            this.labelTemp.Size = new System.Drawing.Size(70, 20);
            this.labelTemp.Text = "온도 :";
            this.labelTemp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelTempValue
            // 
            this.labelTempValue.Font = new System.Drawing.Font("굴림", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.labelTempValue.Location = new System.Drawing.Point(290, 30);
            this.labelTempValue.Size = new System.Drawing.Size(80, 20);
            this.labelTempValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHumid
            // 
            this.labelHumid.Font = new System.Drawing.Font("굴림", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.labelHumid.Location = new System.Drawing.Point(370, 30);
            this.labelHumid.Size = new System.Drawing.Size(70, 20);
            this.labelHumid.Text = "습도 :";
            this.labelHumid.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHumidValue
            // 
            this.labelHumidValue.Font = new System.Drawing.Font("굴림", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.labelHumidValue.Location = new System.Drawing.Point(440, 30);
            this.labelHumidValue.Size = new System.Drawing.Size(70, 20);
            this.labelHumidValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCO
            // 
            this.labelCO.Font = new System.Drawing.Font("굴림", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.labelCO.Location = new System.Drawing.Point(510, 30);
            this.labelCO.Size = new System.Drawing.Size(60, 20);
            this.labelCO.Text = "CO :";
            this.labelCO.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCOValue
            // 
            this.labelCOValue.Font = new System.Drawing.Font("굴림", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.labelCOValue.Location = new System.Drawing.Point(570, 30);
            this.labelCOValue.Size = new System.Drawing.Size(70, 20);
            this.labelCOValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelChartTemp
            // 
            this.labelChartTemp.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.labelChartTemp.Location = new System.Drawing.Point(10, 30);
            this.labelChartTemp.Size = new System.Drawing.Size(20, 30);
            this.labelChartTemp.Image = global::FireDetector.Properties.Resources.Image_Temp;
            this.labelChartTemp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelChartHumid
            // 
            this.labelChartHumid.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.labelChartHumid.Location = new System.Drawing.Point(10, 260);
            this.labelChartHumid.Size = new System.Drawing.Size(20, 30);
            this.labelChartHumid.Image = global::FireDetector.Properties.Resources.Image_Humid;
            this.labelChartHumid.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelChartCO
            // 
            this.labelChartCO.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.labelChartCO.Location = new System.Drawing.Point(10, 490);
            this.labelChartCO.Size = new System.Drawing.Size(20, 20);
            this.labelChartCO.Image = global::FireDetector.Properties.Resources.Image_CO;
            this.labelChartCO.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // chartTemp
            // 
            chartArea7.AxisX.Interval = 1D;
            chartArea7.AxisX.IsLabelAutoFit = false;
            chartArea7.AxisX2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            chartArea7.AxisY.Interval = 20D;
            chartArea7.AxisY.IsLabelAutoFit = false;
            chartArea7.AxisY.Maximum = 100D;
            chartArea7.AxisY.Minimum = 0D;
            chartArea7.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            chartArea7.Name = "chartAreaTemp";
            this.chartTemp.ChartAreas.Add(chartArea7);
            legend3.Alignment = System.Drawing.StringAlignment.Center;
            legend3.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Bottom;
            legend3.Name = "legendTemp";
            this.chartTemp.Legends.Add(legend3);
            this.chartTemp.Location = new System.Drawing.Point(10, 60);
            this.chartTemp.Name = "chartTemp";
            series3.BorderWidth = 2;
            series3.ChartArea = "chartAreaTemp";
            series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Spline;
            series3.Color = System.Drawing.Color.Red;
            series3.Legend = "legendTemp";
            series3.Name = "Temp";
            this.chartTemp.Series.Add(series3);
            this.chartTemp.Size = new System.Drawing.Size(680, 200);
            this.chartTemp.Text = "chartTemp";
            // 
            // chartHumid
            // 
            chartArea8.AxisX.Interval = 1D;
            chartArea8.AxisX.IsLabelAutoFit = false;
            chartArea8.AxisX2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            chartArea8.AxisY.Interval = 20D;
            chartArea8.AxisY.IsLabelAutoFit = false;
            chartArea8.AxisY.Maximum = 100D;
            chartArea8.AxisY.Minimum = 0D;
            chartArea8.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            chartArea8.Name = "chartAreaHumid";
            this.chartHumid.ChartAreas.Add(chartArea8);
            legend4.Alignment = System.Drawing.StringAlignment.Center;
            legend4.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Bottom;
            legend4.Name = "legendHumid";
            this.chartHumid.Legends.Add(legend4);
            this.chartHumid.Location = new System.Drawing.Point(10, 290);
            this.chartHumid.Name = "chartHumid";
            series4.BorderWidth = 2;
            series4.ChartArea = "chartAreaHumid";
            series4.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Spline;
            series4.Color = System.Drawing.Color.Blue;
            series4.Legend = "legendHumid";
            series4.Name = "Humid";
            this.chartHumid.Series.Add(series4);
            this.chartHumid.Size = new System.Drawing.Size(680, 200);
            this.chartHumid.Text = "chartTemp";
            // 
            // chartCO
            // 
            chartArea9.AxisX.Interval = 1D;
            chartArea9.AxisX.IsLabelAutoFit = false;
            chartArea9.AxisX2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            chartArea9.AxisY.Interval = 100D;
            chartArea9.AxisY.IsLabelAutoFit = false;
            chartArea9.AxisY.Maximum = 500D;
            chartArea9.AxisY.Minimum = 0D;
            chartArea9.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            chartArea9.Name = "chartAreaCO";
            this.chartCO.ChartAreas.Add(chartArea9);
            legend5.Alignment = System.Drawing.StringAlignment.Center;
            legend5.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Bottom;
            legend5.Name = "legendCO";
            this.chartCO.Legends.Add(legend5);
            this.chartCO.Location = new System.Drawing.Point(10, 510);
            this.chartCO.Name = "chartCO";
            series5.BorderWidth = 2;
            series5.ChartArea = "chartAreaCO";
            series5.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Spline;
            series5.Color = System.Drawing.Color.Green;
            series5.Legend = "legendCO";
            series5.Name = "CO";
            this.chartCO.Series.Add(series5);
            this.chartCO.Size = new System.Drawing.Size(680, 200);
            this.chartCO.Text = "chartTemp";
            // 
            // timerFormHandler
            // 
            this.timerFormHandler.Interval = 1000;
            this.timerFormHandler.Tick += new System.EventHandler(this.timerFormHandler_Tick);
            // 
            // FormChart
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 740);
            this.Controls.Add(this.panelBackChart);
            this.Controls.Add(this.statusStripChart);
            this.Name = "FormChart";
            this.Text = "FormChart";
            ((System.ComponentModel.ISupportInitialize)(this.chartTemp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartHumid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartCO)).EndInit();
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormChart_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
