// Stand-in for Codejock's ActiveX command bars (AxXtremeCommandBars.AxCommandBars, AxImageManager):
// Add() docks a ToolStrip (CommandBar) in the parent; its buttons (ToolStripButton "cmd" + id) raise
// Execute when clicked; StatusBar shows its panes' Text in a StatusStrip at the parent's bottom;
// GetClientRect gives the part of the parent the bars leave free, and ResizeEvent is raised when it
// may have changed. The AxCommandBars control itself stays hidden.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AxXtremeCommandBars;

namespace XtremeCommandBars
{
    public enum XTPBarPosition { xtpBarTop = 0 }
    public enum XTPToolBarFlags { xtpFlagStretched = 32 }
    public enum XTPControlType { xtpControlButton = 1 }
    public enum XTPButtonStyle { xtpButtonCaption = 2, xtpButtonIconAndCaption = 3, xtpButtonIconAndText = 3 }
    public enum XTPToolTipStyle { xtpToolTipOffice2007 = 2, xtpToolTipResize = 4 }
    public enum XTPStatusPaneStyle { xtpStatusNoBorders = 256, xtpStatusPaneNoBorders = 256 }

    /// <summary>The icons of an AxImageManager (none are loaded: OcxState is not read).</summary>
    public class ImageManagerIcons { }

    /// <summary>
    /// These settings are only stored, and this stub shows no menu bar at all.
    /// </summary>
    public class MenuBar
    {
        public bool Visible { get; set; }
        public bool Closeable { get; set; }
        public bool ShowGripper { get; set; }
        public bool ShowExpandButton { get; set; }
    }

    public class ToolTipContext { public XTPToolTipStyle Style { get; set; } }

    /// <summary>A toolbar from AxCommandBars.Add: a ToolStrip docked in the command bars' parent.</summary>
    public class CommandBar : ToolStrip
    {
        internal CommandBar(AxCommandBars owner, string name)
        {
            Name = name;
            Dock = DockStyle.Top;
            Controls = new CommandBarControls(owner, this);
        }

        public new CommandBarControls Controls { get; private set; }
        public XTPButtonStyle DefaultButtonStyle { get; set; } = XTPButtonStyle.xtpButtonCaption;
        /// <summary>
        /// Does nothing, so the bar stays docked at the top and cannot be dragged or floated,
        /// whereas Codejock's EnableDocking lets the user move the toolbar as the flags allow.
        /// </summary>
        public void EnableDocking(XTPToolBarFlags flags) { }
    }

    public class CommandBarControls
    {
        readonly AxCommandBars owner;
        readonly CommandBar bar;
        internal CommandBarControls(AxCommandBars owner, CommandBar bar) { this.owner = owner; this.bar = bar; }

        /// <summary>Adds a button (a ToolStripButton named "cmd" + id) that raises Execute when clicked.</summary>
        public CommandBarControl Add(XTPControlType type, int id, string caption, int before, bool temporary)
        {
            // The type, before and temporary arguments are ignored, so every control becomes a
            // button added at the end of the bar, whereas Codejock places it before the control at
            // index before.
            var button = new CommandBarButton(bar, id, caption) { Style = bar.DefaultButtonStyle };
            button.Item.Click += delegate { owner.RaiseOnExecute(owner, new _DCommandBarsEvents_ExecuteEvent(button)); };
            bar.Items.Add(button.Item);
            return button;
        }
    }

    public class CommandBarControl
    {
        internal readonly ToolStripButton Item;
        internal CommandBarControl(int id, string caption) { Id = id; Item = new ToolStripButton(caption) { Name = "cmd" + id }; }

        public int Id { get; private set; }
        /// <summary>The caption; an ampersand marks the access key as in Windows Forms.</summary>
        public string Caption { get { return Item.Text; } set { Item.Text = value; } }
        public string TooltipText { get { return Item.ToolTipText; } set { Item.ToolTipText = value; } }
    }

    public class CommandBarButton : CommandBarControl
    {
        readonly CommandBar bar;
        XTPButtonStyle style;
        ToolStripSeparator separator;
        internal CommandBarButton(CommandBar bar, int id, string caption) : base(id, caption) { this.bar = bar; }

        /// <summary>A separator before the button.</summary>
        public bool BeginGroup
        {
            get { return separator != null; }
            set { if (value && separator == null) bar.Items.Insert(bar.Items.IndexOf(Item), separator = new ToolStripSeparator()); }
        }

        /// <summary>
        /// This is only stored, since no image is ever set on the button, so the icon styles show
        /// the caption alone, unlike Codejock, which draws the icon from its image manager.
        /// </summary>
        public int IconId { get; set; }

        public XTPButtonStyle Style
        {
            get { return style; }
            set { style = value; Item.DisplayStyle = value == XTPButtonStyle.xtpButtonCaption ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText; }
        }
    }

    public class StatusBarPane
    {
        internal readonly ToolStripStatusLabel Label;
        internal StatusBarPane(int id) { Id = id; Label = new ToolStripStatusLabel { Name = "pane" + id, TextAlign = ContentAlignment.MiddleLeft }; }

        public int Id { get; private set; }
        /// <summary>
        /// This is only stored, and the label's border does not change with it.
        /// </summary>
        public XTPStatusPaneStyle Style { get; set; }
        public string Text { get { return Label.Text; } set { Label.Text = value; } }
        /// <summary>0 sizes the pane to its text.</summary>
        public int Width
        {
            get { return Label.Width; }
            set { Label.AutoSize = value <= 0; if (value > 0) Label.Width = value; }
        }
        public void RedrawPane() { Label.Invalidate(); }
    }

    /// <summary>The status bar: a StatusStrip (named "StatusBar") docked at the bottom of the command bars' parent.</summary>
    public class StatusBar
    {
        readonly AxCommandBars owner;
        internal readonly StatusStrip Strip = new StatusStrip { Name = "StatusBar", SizingGrip = false, Visible = false };
        readonly List<StatusBarPane> panes = new List<StatusBarPane>();
        internal bool Shown;
        internal StatusBar(AxCommandBars owner) { this.owner = owner; Strip.SizeChanged += delegate { owner.BarsChanged(); }; }

        public bool Visible
        {
            get { return Shown; }
            set { Shown = value; Strip.Visible = value; owner.BarsChanged(); }
        }

        public StatusBarPane AddPane(int id)
        {
            var pane = new StatusBarPane(id);
            panes.Add(pane);
            Strip.Items.Add(pane.Label);
            owner.BarsChanged();
            return pane;
        }

        public StatusBarPane FindPane(int id) { return panes.FirstOrDefault(p => p.Id == id); }
    }
}

namespace AxXtremeCommandBars
{
    using XtremeCommandBars;

    public class _DCommandBarsEvents_ExecuteEvent : EventArgs
    {
        public CommandBarControl control;
        public _DCommandBarsEvents_ExecuteEvent(CommandBarControl control) { this.control = control; }
    }

    public delegate void _DCommandBarsEvents_ExecuteEventHandler(object sender, _DCommandBarsEvents_ExecuteEvent e);

    public class AxCommandBars : Control, ISupportInitialize
    {
        readonly List<CommandBar> bars = new List<CommandBar>();
        Control host;

        public AxCommandBars()
        {
            Visible = false;
            StatusBar = new StatusBar(this);
        }

        public AxHost.State OcxState { get; set; }
        public MenuBar ActiveMenuBar { get; } = new MenuBar();
        public ImageManagerIcons Icons { get; set; }
        public ToolTipContext ToolTipContext { get; } = new ToolTipContext();
        public StatusBar StatusBar { get; private set; }
        public void BeginInit() { }
        public void EndInit() { }

        public event _DCommandBarsEvents_ExecuteEventHandler Execute;
        public event EventHandler ResizeEvent;
        internal void RaiseOnExecute(object sender, _DCommandBarsEvents_ExecuteEvent e) { Execute?.Invoke(sender, e); }
        internal void RaiseOnResizeEvent(object sender, EventArgs e) { ResizeEvent?.Invoke(sender, e); }

        /// <summary>Adds a toolbar at the top of the parent.</summary>
        public CommandBar Add(string name, XTPBarPosition position)
        {
            // The position argument is ignored, so every bar docks at the top, while Codejock
            // places the bar where position says.
            var bar = new CommandBar(this, name);
            bars.Add(bar);
            bar.VisibleChanged += delegate { BarsChanged(); };
            bar.SizeChanged += delegate { BarsChanged(); };
            if (host != null) host.Controls.Add(bar);
            BarsChanged();
            return bar;
        }

        /// <summary>The part of the parent's client area that no docked bar covers.</summary>
        public void GetClientRect(out int left, out int top, out int right, out int bottom)
        {
            left = top = right = bottom = 0;
            if (host == null) return;
            var r = host.DisplayRectangle;
            left = r.Left; top = r.Top; right = r.Right; bottom = r.Bottom;
            foreach (Control c in host.Controls)
            {
                if (c == this || !Counts(c)) continue;
                switch (c.Dock)
                {
                    case DockStyle.Top: top += c.Height; break;
                    case DockStyle.Bottom: bottom -= c.Height; break;
                    case DockStyle.Left: left += c.Width; break;
                    case DockStyle.Right: right -= c.Width; break;
                }
            }
        }

        public override void Refresh()
        {
            foreach (var bar in bars) bar.Refresh();
            StatusBar.Strip.Refresh();
            base.Refresh();
        }

        bool Counts(Control c)
        {
            if (c == StatusBar.Strip) return StatusBar.Shown;
            return c.Visible || !host.Visible;
        }

        internal void BarsChanged()
        {
            if (host == null) return;
            host.PerformLayout();
            RaiseOnResizeEvent(this, EventArgs.Empty);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (host != null) host.Resize -= HostResize;
            host = Parent;
            if (host == null) return;
            host.Resize += HostResize;
            foreach (var bar in bars) host.Controls.Add(bar);
            host.Controls.Add(StatusBar.Strip);
        }

        void HostResize(object sender, EventArgs e) { RaiseOnResizeEvent(this, EventArgs.Empty); }
    }

    public class AxImageManager : Control, ISupportInitialize
    {
        public AxImageManager() { Visible = false; }
        public AxHost.State OcxState { get; set; }
        public ImageManagerIcons Icons { get; } = new ImageManagerIcons();
        public void BeginInit() { }
        public void EndInit() { }
    }
}
