// Stand-in for the HTML Help viewer (hh.exe), the outside program that shows the host's help file
// (HelpMgr, Help menu). It takes the file as hh.exe does ("file" or "file::/topic"), reads it and
// shows its text in a window titled with the file's title (its <title>, else the file's name).
using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace HelpViewer
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: hh <help file>[::/<topic>]");
                return 1;
            }
            string strFile = args[0];
            string strTopic = null;
            int nTopic = strFile.IndexOf("::", StringComparison.Ordinal);
            if (nTopic >= 0)
            {
                strTopic = strFile.Substring(nTopic + 2).TrimStart('/');
                strFile = strFile.Substring(0, nTopic);
            }
            strFile = strFile.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(strFile))
            {
                MessageBox.Show("Cannot open the file: " + strFile, "HTML Help");
                return 2;
            }
            string strText = File.ReadAllText(strFile);
            Match objTitle = Regex.Match(strText, "<title>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            string strTitle = objTitle.Success ? objTitle.Groups[1].Value.Trim() : Path.GetFileName(strFile);
            // The page's text without its markup.
            string strBody = Regex.Replace(Regex.Replace(strText, "<(head|script|style)[^>]*>.*?</\\1>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline), "<[^>]+>", "");
            strBody = Regex.Replace(System.Net.WebUtility.HtmlDecode(strBody), "\\n\\s*\\n\\s*", Environment.NewLine + Environment.NewLine).Trim();

            Form objForm = new Form();
            objForm.Text = strTitle;
            objForm.ClientSize = new Size(600, 420);
            TextBox objPage = new TextBox();
            objPage.Multiline = true;
            objPage.ReadOnly = true;
            objPage.ScrollBars = ScrollBars.Vertical;
            objPage.Dock = DockStyle.Fill;
            objPage.Text = (strTopic != null ? strTopic + Environment.NewLine + Environment.NewLine : "") + strBody;
            objForm.Controls.Add(objPage);
            objForm.Shown += delegate { objPage.Select(0, 0); };
            Application.Run(objForm);
            return 0;
        }
    }
}
