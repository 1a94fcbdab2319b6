// Stand-in for the global settings objects of Codejock's ActiveX controls (report control,
// command bars, docking pane, property grid). License keeps the text it is given; nothing
// checks, makes or changes a key. ResourceImages.LoadFromFile loads no theme.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("LanteNo.Tests")]

namespace XtremeCommandBars
{
    /// <summary>Theme images; this stand-in draws with plain Windows Forms, so nothing is loaded.</summary>
    public class ResourceImages
    {
        /// <summary>
        /// Both arguments are ignored, whereas Codejock's LoadFromFile reads the named style from
        /// the given resource file and applies it to the controls.
        /// </summary>
        public void LoadFromFile(string dllPath, string iniName) { }
    }

    public interface ICommandBarsGlobalSettings { string License { get; set; } ResourceImages ResourceImages { get; } }
    public interface CommandBarsGlobalSettings : ICommandBarsGlobalSettings { }
    public class CommandBarsGlobalSettingsClass : CommandBarsGlobalSettings
    {
        static string license;
        public string License { get { return license; } set { license = value; } }
        public ResourceImages ResourceImages { get; } = new ResourceImages();
    }
}

namespace XtremeReportControl
{
    public interface IReportControlGlobalSettings { string License { get; set; } XtremeCommandBars.ResourceImages ResourceImages { get; } }
    public interface ReportControlGlobalSettings : IReportControlGlobalSettings { }
    public class ReportControlGlobalSettingsClass : ReportControlGlobalSettings
    {
        static string license;
        public string License { get { return license; } set { license = value; } }
        public XtremeCommandBars.ResourceImages ResourceImages { get; } = new XtremeCommandBars.ResourceImages();
    }
}

namespace XtremeDockingPane
{
    public interface IDockingPaneGlobalSettings { string License { get; set; } XtremeCommandBars.ResourceImages ResourceImages { get; } }
    public interface DockingPaneGlobalSettings : IDockingPaneGlobalSettings { }
    public class DockingPaneGlobalSettingsClass : DockingPaneGlobalSettings
    {
        static string license;
        public string License { get { return license; } set { license = value; } }
        public XtremeCommandBars.ResourceImages ResourceImages { get; } = new XtremeCommandBars.ResourceImages();
    }
}

namespace XtremePropertyGrid
{
    public interface IPropertyGridGlobalSettings { string License { get; set; } XtremeCommandBars.ResourceImages ResourceImages { get; } }
    public interface PropertyGridGlobalSettings : IPropertyGridGlobalSettings { }
    public class PropertyGridGlobalSettingsClass : PropertyGridGlobalSettings
    {
        static string license;
        public string License { get { return license; } set { license = value; } }
        public XtremeCommandBars.ResourceImages ResourceImages { get; } = new XtremeCommandBars.ResourceImages();
    }
}
