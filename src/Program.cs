using System;
using System.Configuration;
using System.Windows.Forms;

namespace FireDetector
{
    /// <summary>
    /// 프로그램 시작 class
    /// </summary>
    static class Program
    {
        /// <summary>
        /// App.config의 G/W 목록으로 FormMain을 실행하고, FormMain이 닫히면 종료한다
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new FormMain(ConfigurationManager.AppSettings["GateWays"]));
        }
    }
}
