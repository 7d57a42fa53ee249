/*
 * Exposes members inherited from UserControl through the _DDTreeControl interface. Each member is
 * an explicit interface implementation. Its body passes the arguments unchanged to the inherited
 * member of the same name through base and returns that result, so nothing here adds behaviour or
 * state. Because the implementations are explicit, they can only be reached through a
 * _DDTreeControl reference; code holding a DDTreeControl reaches the inherited members directly.
 * BorderStyle is the one member that goes through the class's own property instead of base.
 */
namespace DataDictionaryTree.DDTreeControl
{
    using Microsoft.Win32;
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class DDTreeControl : UserControl, _DDTreeControl
    {
        /// <summary>
        /// Tracing source shared by every instance. It is created with SourceLevels.Off, so it
        /// emits nothing unless application configuration raises the level for a source with this
        /// name.
        /// </summary>
        private static TraceSource traceSource = new TraceSource("DataDictionaryTreeView", SourceLevels.Off);
        /// <summary>
        /// ComVisible(false) keeps this delegate type out of the type information exported to COM.
        /// </summary>
        [ComVisible(false)]
        public delegate void TreeViewItemClick();

        Point _DDTreeControl.PointToScreen(Point a)
        {
            return base.PointToScreen(a);
        }

        Rectangle _DDTreeControl.RectangleToClient(Rectangle a)
        {
            return base.RectangleToClient(a);
        }

        Rectangle _DDTreeControl.RectangleToScreen(Rectangle a)
        {
            return base.RectangleToScreen(a);
        }

        void _DDTreeControl.ResumeLayout()
        {
            base.ResumeLayout();
        }

        /// <summary>
        /// Passing true also performs layout requests that were deferred while suspended; false
        /// only lifts the suspension.
        /// </summary>
        void _DDTreeControl.ResumeLayout(bool a)
        {
            base.ResumeLayout(a);
        }

        void _DDTreeControl.Scale(float a)
        {
            base.Scale(a);
        }

        void _DDTreeControl.Scale(float a, float e)
        {
            base.Scale(a, e);
        }

        void _DDTreeControl.Scale(SizeF a)
        {
            base.Scale(a);
        }

        void _DDTreeControl.Select()
        {
            base.Select();
        }

        /// <summary>
        /// The arguments follow Control.SelectNextControl: start control, forward, tab stops only,
        /// nested and wrap. For example, (current, true, true, true, true) moves to the next
        /// tab-stop control and wraps to the first one after the last.
        /// </summary>
        bool _DDTreeControl.SelectNextControl(Control a, bool e, bool h, bool i, bool j)
        {
            return base.SelectNextControl(a, e, h, i, j);
        }

        void _DDTreeControl.SendToBack()
        {
            base.SendToBack();
        }

        void _DDTreeControl.SetBounds(int a, int e, int h, int i)
        {
            base.SetBounds(a, e, h, i);
        }

        void _DDTreeControl.Show()
        {
            base.Show();
        }
        
        /// <summary>
        /// Suspension nests, so layout stays suspended until an equal number of ResumeLayout calls
        /// arrive. Every call through this interface needs a matching resume.
        /// </summary>
        void _DDTreeControl.SuspendLayout()
        {
            base.SuspendLayout();
        }

        void _DDTreeControl.Update()
        {
            base.Update();
        }

        ImeMode _DDTreeControl.ImeMode
        {
            get
            {
                return base.ImeMode;
            }
            set
            {
                base.ImeMode = value;
            }
        }

        void _DDTreeControl.ResetImeMode()
        {
            base.ResetImeMode();
        }

        Size _DDTreeControl.AutoScrollMargin
        {
            get
            {
                return base.AutoScrollMargin;
            }
            set
            {
                base.AutoScrollMargin = value;
            }
        }

        Point _DDTreeControl.AutoScrollPosition
        {
            get
            {
                return base.AutoScrollPosition;
            }
            set
            {
                base.AutoScrollPosition = value;
            }
        }

        Size _DDTreeControl.AutoScrollMinSize
        {
            get
            {
                return base.AutoScrollMinSize;
            }
            set
            {
                base.AutoScrollMinSize = value;
            }
        }

        /// <summary>
        /// Only a getter is exposed. The returned object belongs to the control, so setting its
        /// values scrolls the control itself.
        /// </summary>
        HScrollProperties _DDTreeControl.HorizontalScroll
        {
            get
            {
                return base.HorizontalScroll;
            }
        }

        VScrollProperties _DDTreeControl.VerticalScroll
        {
            get
            {
                return base.VerticalScroll;
            }
        }

        void _DDTreeControl.ScrollControlIntoView(Control a)
        {
            base.ScrollControlIntoView(a);
        }
        
        void _DDTreeControl.SetAutoScrollMargin(int a, int e)
        {
            base.SetAutoScrollMargin(a, e);
        }

        SizeF _DDTreeControl.AutoScaleDimensions
        {
            get
            {
                return base.AutoScaleDimensions;
            }
            set
            {
                base.AutoScaleDimensions = value;
            }
        }

        SizeF _DDTreeControl.CurrentAutoScaleDimensions
        {
            get
            {
                return base.CurrentAutoScaleDimensions;
            }
        }

        Form _DDTreeControl.ParentForm
        {
            get
            {
                return base.ParentForm;
            }
        }

        void _DDTreeControl.PerformAutoScale()
        {
            base.PerformAutoScale();
        }

        bool _DDTreeControl.Validate()
        {
            return base.Validate();
        }

        /// <summary>
        /// The flag is checkAutoValidate: true lets the container's AutoValidate setting decide
        /// whether to validate, and false validates unconditionally.
        /// </summary>
        bool _DDTreeControl.Validate(bool a)
        {
            return base.Validate(a);
        }

        /// <summary>
        /// Unlike the other members, this one reads and writes the unqualified BorderStyle. Inside
        /// an explicit implementation that simple name resolves to the class's public BorderStyle
        /// property rather than back to this member, so it does not recurse.
        /// </summary>
        BorderStyle _DDTreeControl.BorderStyle
        {
            get
            {
                return BorderStyle;
            }
            set
            {
                BorderStyle = value;
            }
        }
    }
}
