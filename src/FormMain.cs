using System;
using System.Net.Sockets;
using System.Windows.Forms;

namespace FireDetector
{
    /// <summary>
    /// 메인 화면에 대한 class Design 및 구현
    /// </summary>
    public class FormMain : Form
    {
        private GateWay[] gateWays;

        /// <summary>
        /// comboBoxSetting의 항목 순서대로 보내는 command
        /// </summary>
        private static readonly byte[] settingCommands = { Constants.COMMAND_SET_ALARM, Constants.COMMAND_ONOFF_COSENSOR, Constants.COMMAND_SET_SENSITIVITY, Constants.COMMAND_SET_TIME };

        /// <summary>
        /// addresses(host:port, 쉼표로 구분)의 각 G/W에 연결하고 그 FireDetector 행을 만든다
        /// </summary>
        public FormMain(string addresses)
        {
            InitializeComponent();

            string[] address = addresses.Split(',');
            gateWays = new GateWay[address.Length];
            string failed = "";
            for (int gw = 0; gw < address.Length; gw++)
            {
                try
                {
                    gateWays[gw] = new GateWay(gw, address[gw].Trim());
                }
                catch (SocketException)
                {
                    failed += " G/W " + (gw + 1) + " (" + address[gw].Trim() + ")";
                }
                for (int fd = 0; fd < Constants.totalFireDetectNum; fd++)
                {
                    ListViewItem item = new ListViewItem(new string[13]);
                    item.Text = (gw + 1).ToString();
                    item.SubItems[1].Text = (fd + 1).ToString();
                    this.listViewDetector.Items.Add(item);
                }
            }
            if (failed != "")
                toolStripStatusLabelMain.Text = "연결 실패 :" + failed;

            this.comboBoxSetting.SelectedIndex = 0;
            this.timerFormHandler.Enabled = true;
        }

        /// <summary>
        /// 연결된 G/W의 각 FireDetector에 data를 요청하고 행을 갱신한다
        /// </summary>
        private void timerFormHandler_Tick(object sender, EventArgs e)
        {
            for (int gw = 0; gw < gateWays.Length; gw++)
                if (gateWays[gw] != null && gateWays[gw].Connected)
                    for (int fd = 0; fd < Constants.totalFireDetectNum; fd++)
                        gateWays[gw].Send(fd, Constants.COMMAND_REQUEST_DATA);

            foreach (ListViewItem item in listViewDetector.Items)
            {
                int gw = item.Index / Constants.totalFireDetectNum;
                int fd = item.Index % Constants.totalFireDetectNum;
                Constants.mtx[gw, fd].WaitOne();
                FireDetectorData data = Constants.fData[gw, fd];
                object[] values = { data.dTemp.ToString("f2"), data.dHumid.ToString("f2"), data.iCO, data.bSmokeDetection, data.bTempAlarm1, data.bTempAlarm2, data.bCOAlarm, data.bOnOffCO, data.co_Sensitivity, data.co_Time, data.set_Temp };
                Constants.mtx[gw, fd].ReleaseMutex();
                for (int i = 0; i < values.Length; i++)
                    item.SubItems[i + 2].Text = values[i].ToString();
            }
        }

        /// <summary>
        /// 선택된 FireDetector의 차트 화면을 연다
        /// </summary>
        private void buttonChart_Click(object sender, EventArgs e)
        {
            int gw, fd;
            if (!SelectedDetector(out gw, out fd))
                return;
            buttonChart.Enabled = false;
            new FormChart(buttonChart, gw, fd).Show();
        }

        /// <summary>
        /// 선택된 행의 G/W ID, FireDetector ID. 선택된 행이 없으면 status strip에 알리고 false
        /// </summary>
        private bool SelectedDetector(out int gw, out int fd)
        {
            int index = listViewDetector.SelectedIndices.Count == 0 ? -1 : listViewDetector.SelectedIndices[0];
            gw = index / Constants.totalFireDetectNum;
            fd = index % Constants.totalFireDetectNum;
            if (index < 0)
                toolStripStatusLabelMain.Text = "FireDetector를 선택하십시오.";
            return index >= 0;
        }

        /// <summary>
        /// 선택된 FireDetector에 설정 command를 보낸다
        /// </summary>
        private void buttonSend_Click(object sender, EventArgs e)
        {
            int gw, fd;
            if (!SelectedDetector(out gw, out fd))
                return;
            if (gateWays[gw] == null || !gateWays[gw].Connected)
            {
                toolStripStatusLabelMain.Text = "G/W " + (gw + 1) + " 이(가) 연결되어 있지 않습니다.";
                return;
            }
            int value = (int)numericUpDownValue.Value;
            byte command = settingCommands[comboBoxSetting.SelectedIndex];
            if (command == Constants.COMMAND_ONOFF_COSENSOR)
                gateWays[gw].Send(fd, command, (byte)value);
            else
                gateWays[gw].Send(fd, command, (byte)(value / 100), (byte)(value % 100));
            toolStripStatusLabelMain.Text = "G/W " + (gw + 1) + ", FireDetector " + (fd + 1) + " : " + comboBoxSetting.Text + " " + value + " 전송";
        }

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.ListView listViewDetector;
        private System.Windows.Forms.Button buttonChart;
        private System.Windows.Forms.ComboBox comboBoxSetting;
        private System.Windows.Forms.NumericUpDown numericUpDownValue;
        private System.Windows.Forms.Button buttonSend;
        private System.Windows.Forms.StatusStrip statusStripMain;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelMain;
        private System.Windows.Forms.Timer timerFormHandler;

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
            this.panelTop = new System.Windows.Forms.Panel();
            this.listViewDetector = new System.Windows.Forms.ListView();
            this.buttonChart = new System.Windows.Forms.Button();
            this.comboBoxSetting = new System.Windows.Forms.ComboBox();
            this.numericUpDownValue = new System.Windows.Forms.NumericUpDown();
            this.buttonSend = new System.Windows.Forms.Button();
            this.statusStripMain = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelMain = new System.Windows.Forms.ToolStripStatusLabel();
            this.timerFormHandler = new System.Windows.Forms.Timer(this.components);
            this.panelTop.SuspendLayout();
            this.statusStripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.buttonChart);
            this.panelTop.Controls.Add(this.comboBoxSetting);
            this.panelTop.Controls.Add(this.numericUpDownValue);
            this.panelTop.Controls.Add(this.buttonSend);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(1060, 40);
            // 
            // buttonChart
            // 
            this.buttonChart.Location = new System.Drawing.Point(10, 8);
            this.buttonChart.Name = "buttonChart";
            this.buttonChart.Size = new System.Drawing.Size(80, 25);
            this.buttonChart.Text = "차트";
            this.buttonChart.Click += new System.EventHandler(this.buttonChart_Click);
            // 
            // comboBoxSetting
            // 
            this.comboBoxSetting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSetting.Items.AddRange(new object[] { "알람 온도", "CO 센서", "CO 감도", "CO 시간" });
            this.comboBoxSetting.Location = new System.Drawing.Point(120, 10);
            this.comboBoxSetting.Name = "comboBoxSetting";
            this.comboBoxSetting.Size = new System.Drawing.Size(120, 20);
            // 
            // numericUpDownValue
            // 
            this.numericUpDownValue.Location = new System.Drawing.Point(250, 10);
            this.numericUpDownValue.Maximum = new decimal(9999);
            this.numericUpDownValue.Name = "numericUpDownValue";
            this.numericUpDownValue.Size = new System.Drawing.Size(80, 20);
            // 
            // buttonSend
            // 
            this.buttonSend.Location = new System.Drawing.Point(340, 8);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new System.Drawing.Size(80, 25);
            this.buttonSend.Text = "전송";
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // listViewDetector
            // 
            foreach (string column in new string[] { "G/W ID", "FireDetector ID", "온도", "습도", "CO", "연기", "온도 경보1", "온도 경보2", "CO 경보", "CO 센서", "CO 감도", "CO 시간", "설정 온도" })
                this.listViewDetector.Columns.Add(column, 80);
            this.listViewDetector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewDetector.FullRowSelect = true;
            this.listViewDetector.HideSelection = false;
            this.listViewDetector.MultiSelect = false;
            this.listViewDetector.Name = "listViewDetector";
            this.listViewDetector.View = System.Windows.Forms.View.Details;
            // 
            // statusStripMain
            // 
            this.statusStripMain.Items.Add(this.toolStripStatusLabelMain);
            this.statusStripMain.Name = "statusStripMain";
            this.toolStripStatusLabelMain.Name = "toolStripStatusLabelMain";
            // 
            // timerFormHandler
            // 
            this.timerFormHandler.Interval = 1000;
            this.timerFormHandler.Tick += new System.EventHandler(this.timerFormHandler_Tick);
            // 
            // FormMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1060, 500);
            this.Controls.Add(this.listViewDetector);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.statusStripMain);
            this.Name = "FormMain";
            this.Text = "FireDetector";
            this.panelTop.ResumeLayout(false);
            this.statusStripMain.ResumeLayout(false);
            this.statusStripMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
