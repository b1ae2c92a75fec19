// Stand-in for the outlook-bar panel controls (origin unknown) the framework's library and outlook
// views use: a panel with a caption bar that collapses to its caption and expands again when the
// caption's direction button is clicked. Its first control is the caption; the caller adds the
// content (a ListView) as the second.
using System;
using System.Drawing;
using System.Windows.Forms;

public enum ExtendedPanelState
{
    Expanded,
    Collapsed
}

public enum CornerStyle
{
    Normal,
    Rounded
}

public enum Animation
{
    No,
    Yes
}

/// <summary>The expand/collapse button of a caption bar.</summary>
public class DirectionCtrl : Control
{
    private bool m_bHover;
    private bool m_bExpanded = true;

    public DirectionCtrl()
    {
        Size = new Size(16, 16);
        Color = Color.Black;
        HoverColor = Color.Gray;
        MouseEnter += delegate { m_bHover = true; Invalidate(); };
        MouseLeave += delegate { m_bHover = false; Invalidate(); };
    }

    public Color Color { get; set; }

    public Color HoverColor { get; set; }

    internal bool Expanded
    {
        get { return m_bExpanded; }
        set { m_bExpanded = value; Invalidate(); }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        int w = Width, h = Height;
        Point[] arrArrow = m_bExpanded
            ? new Point[] { new Point(3, h - 5), new Point(w - 3, h - 5), new Point(w / 2, 4) }
            : new Point[] { new Point(3, 5), new Point(w - 3, 5), new Point(w / 2, h - 4) };
        using (Brush objBrush = new SolidBrush(m_bHover ? HoverColor : Color))
        {
            e.Graphics.FillPolygon(objBrush, arrArrow);
        }
    }
}

/// <summary>The caption bar of a ControlPanel: its text and the direction button.</summary>
public class CaptionControl : Panel
{
    public DirectionCtrl directionCtrl = new DirectionCtrl();
    private readonly Label m_objText = new Label();

    public CaptionControl()
    {
        Dock = DockStyle.Top;
        directionCtrl.Dock = DockStyle.Right;
        m_objText.Dock = DockStyle.Fill;
        m_objText.TextAlign = ContentAlignment.MiddleLeft;
        m_objText.BackColor = Color.Transparent;
        Controls.Add(m_objText);
        Controls.Add(directionCtrl);
    }

    internal Label TextLabel
    {
        get { return m_objText; }
    }
}

/// <summary>A panel with a caption that collapses to the caption and expands back.</summary>
public class ControlPanel : Panel
{
    public CaptionControl captionCtrl = new CaptionControl();
    private ExtendedPanelState m_enmState = ExtendedPanelState.Expanded;
    private int m_nExpandedHeight;
    private Color m_objCaptionColorTwo = SystemColors.ActiveCaption;

    public ControlPanel()
    {
        CaptionSize = 24;
        Controls.Add(captionCtrl);
        captionCtrl.directionCtrl.Click += delegate
        {
            if (m_enmState == ExtendedPanelState.Expanded)
            {
                Collapse();
            }
            else
            {
                Expand();
            }
        };
    }

    public int CaptionSize
    {
        get { return captionCtrl.Height; }
        set { captionCtrl.Height = value; }
    }

    public CornerStyle CornerStyle { get; set; }

    public Animation Animation { get; set; }

    public Font CaptionFont
    {
        get { return captionCtrl.TextLabel.Font; }
        set { captionCtrl.TextLabel.Font = value; }
    }

    public string CaptionText
    {
        get { return captionCtrl.TextLabel.Text; }
        set { captionCtrl.TextLabel.Text = value; }
    }

    public Color CaptionColorTwo
    {
        get { return m_objCaptionColorTwo; }
        set { m_objCaptionColorTwo = value; captionCtrl.BackColor = value; }
    }

    public ExtendedPanelState State
    {
        get { return m_enmState; }
        set
        {
            if (value == ExtendedPanelState.Collapsed)
            {
                Collapse();
            }
            else
            {
                Expand();
            }
        }
    }

    public void Collapse()
    {
        if (m_enmState == ExtendedPanelState.Expanded)
        {
            m_nExpandedHeight = Height;
            Height = captionCtrl.Height;
            m_enmState = ExtendedPanelState.Collapsed;
            captionCtrl.directionCtrl.Expanded = false;
        }
    }

    public void Expand()
    {
        if (m_enmState == ExtendedPanelState.Collapsed)
        {
            Height = m_nExpandedHeight;
            m_enmState = ExtendedPanelState.Expanded;
            captionCtrl.directionCtrl.Expanded = true;
        }
    }
}
