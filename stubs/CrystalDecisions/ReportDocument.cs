// Stand-in for the report engine's report document (CrystalDecisions.CrystalReports.Engine): Load
// reads a report template file and keeps its path and text, which the framework's report viewer
// form shows.
using System.IO;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument
    {
        /// <summary>The template file loaded.</summary>
        public string FileName { get; set; }

        public bool IsLoaded { get; private set; }

        /// <summary>The loaded template's text.</summary>
        public string Text { get; private set; }

        /// <summary>Reads the template file (a missing file throws, as the engine's Load does).</summary>
        public void Load(string filename)
        {
            Text = File.ReadAllText(filename);
            FileName = filename;
            IsLoaded = true;
        }
    }
}
