// Stand-in for Codejock's ActiveX docking pane (AxXtremeDockingPane.AxDockingPane): CreatePane gives a
// Pane and raises AttachPaneEvent for it; the control whose handle the handler hands over (Pane.Handle)
// is then shown filling the docking area, the AxDockingPane's parent. The AxDockingPane itself stays hidden.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AxXtremeDockingPane;

namespace XtremeDockingPane
{
    public enum DockingDirection { xtpPaneDockLeft = 0 }

    [Flags]
    public enum PaneOptions { xtpPaneNoCloseable = 1, xtpPaneNoHideable = 2, xtpPaneNoFloatable = 4 }

    public class DockingPaneOptions
    {
        public bool AlphaDockingContext { get; set; }
        public bool ShowDockingContextStickers { get; set; }
        public bool ShowCaptionMaximizeButton { get; set; }
        public bool HideClient { get; set; }
        public bool ThemedFloatingFrames { get; set; }
        public bool LunaColors { get; set; }
        public string FloatingFrameCaption { get; set; }
    }

    public class Pane
    {
        readonly AxDockingPane owner;
        int handle;
        internal Pane(AxDockingPane owner, int id) { this.owner = owner; Id = id; }

        public int Id { get; private set; }
        public string Title { get; set; }
        public bool Selected { get; set; }
        public PaneOptions Options { get; set; }
        /// <summary>The window shown in the pane; setting it shows that control filling the docking area.</summary>
        public int Handle { get { return handle; } set { handle = value; owner.Show(Control.FromHandle(new IntPtr(value))); } }
    }
}

namespace AxXtremeDockingPane
{
    using XtremeDockingPane;

    public class _DDockingPaneEvents_AttachPaneEvent : EventArgs
    {
        public Pane item;
        public _DDockingPaneEvents_AttachPaneEvent(Pane item) { this.item = item; }
    }

    public delegate void _DDockingPaneEvents_AttachPaneEventHandler(object sender, _DDockingPaneEvents_AttachPaneEvent e);

    public class AxDockingPane : Control, ISupportInitialize
    {
        public AxDockingPane() { Visible = false; }

        public AxHost.State OcxState { get; set; }
        /// <summary>
        /// These options are only stored and change nothing about how the pane looks or behaves.
        /// </summary>
        public DockingPaneOptions Options { get; } = new DockingPaneOptions();
        public void BeginInit() { }
        public void EndInit() { }

        public event _DDockingPaneEvents_AttachPaneEventHandler AttachPaneEvent;
        internal void RaiseOnAttachPaneEvent(object sender, _DDockingPaneEvents_AttachPaneEvent e) { AttachPaneEvent?.Invoke(sender, e); }

        public Pane CreatePane(int id, int width, int height, DockingDirection direction)
        {
            // The width, height and direction arguments are ignored, so the attached control fills
            // the whole parent instead of docking at that side with that size as in Codejock.
            var pane = new Pane(this, id);
            RaiseOnAttachPaneEvent(this, new _DDockingPaneEvents_AttachPaneEvent(pane));
            return pane;
        }

        internal void Show(Control control)
        {
            if (control == null || Parent == null) return;
            if (control.Parent != Parent) Parent.Controls.Add(control);
            control.Dock = DockStyle.Fill;
            control.Visible = true;
            control.BringToFront();
        }
    }
}
