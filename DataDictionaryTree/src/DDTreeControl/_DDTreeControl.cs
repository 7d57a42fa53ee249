/*
 * Declares the COM-visible interface for the data-dictionary tree control. It first lists standard
 * Object, MarshalByRefObject, Component, Control, ScrollableControl, ContainerControl and
 * UserControl members, then members for the project, the object-model wrapper, connections,
 * queries and keys. COM clients reach each member through its DispId. The interface has no
 * InterfaceType attribute, so it is exported as dual, and early-bound clients also depend on the
 * order of declaration. It holds no state or logic; behaviour comes from whichever class
 * implements it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using AxXtremeSuiteControls;
using CCDB;
using CCLANGLib;
using CCOPTIONSLib;
using CCPROJECTLib;
using DataDictionaryTree.Database;
using DataDictionaryTree.Database.Sync;

namespace DataDictionaryTree.DDTreeControl
{
    /// <summary>
    /// This Guid is the interface identifier COM clients bind to; if it changes, already registered
    /// clients can no longer obtain the interface.
    /// </summary>
    [Guid("DFBDB094-0EAC-3AD9-9CFF-91FEBBC58B3F")]
    public interface _DDTreeControl
    {
        /// <summary>
        /// DispId 0 is the automation default member, so a client that uses the object as a value
        /// without naming a member gets ToString.
        /// </summary>
        [DispId(0)]
        string ToString();
        /// <summary>
        /// The ids rise in declaration order; a late-bound client that cached an id calls whatever
        /// member now carries it, so existing ids must not be changed or reused.
        /// </summary>
        [DispId(1610743809)]
        bool Equals(object obj);
        [DispId(1610743810)]
        int GetHashCode();
        [DispId(1610743811)]
        Type GetType();
        /// <summary>
        /// GetLifetimeService and InitializeLifetimeService are the MarshalByRefObject
        /// remoting-lifetime members, exposed to COM alongside the control members.
        /// </summary>
        [DispId(1610743812)]
        object GetLifetimeService();
        [DispId(1610743813)]
        object InitializeLifetimeService();
        /// <summary>
        /// Site, Disposed, Dispose and Container match the Component members, so a class deriving
        /// from a Windows Forms control supplies them without extra code.
        /// </summary>
        [DispId(1610743815)]
        ISite Site
        {
            get;
            set;
        }
        event EventHandler Disposed;
        [DispId(1610743819)]
        void Dispose();
        [DispId(1610743820)]
        IContainer Container
        {
            get;
        }
        [DispId(1610743821)]
        bool AllowDrop
        {
            get;
            set;
        }
        /// <summary>
        /// ComVisible(false) hides Anchor from COM, which is why it has no DispId; .NET callers
        /// still see it through the interface.
        /// </summary>
        [ComVisible(false)]
        AnchorStyles Anchor
        {
            get;
            set;
        }
        /// <summary>
        /// From here on, names and types follow the public Control surface, so an implementer
        /// deriving from UserControl satisfies them by inheritance.
        /// </summary>
        [DispId(1610743825)]
        bool AutoSize
        {
            get;
            set;
        }
        [DispId(1610743827)]
        Point AutoScrollOffset
        {
            get;
            set;
        }
        [DispId(1610743829)]
        LayoutEngine LayoutEngine
        {
            get;
        }
        [DispId(1610743832)]
        Image BackgroundImage
        {
            get;
            set;
        }
        [DispId(1610743836)]
        ContextMenu ContextMenu
        {
            get;
            set;
        }
        [DispId(1610743838)]
        ContextMenuStrip ContextMenuStrip
        {
            get;
            set;
        }
        [DispId(1610743840)]
        Cursor Cursor
        {
            get;
            set;
        }
        /// <summary>
        /// Members declared with only a getter, such as Focused, cannot be set by COM clients
        /// through this interface, even where the implementing class has a setter.
        /// </summary>
        [DispId(1610743844)]
        bool Focused
        {
            get;
        }
        [DispId(1610743849)]
        Size MaximumSize
        {
            get;
            set;
        }
        [DispId(1610743851)]
        Size MinimumSize
        {
            get;
            set;
        }
        [DispId(1610743855)]
        string Text
        {
            get;
            set;
        }
        [DispId(1610743858)]
        void ResetBackColor();
        [DispId(1610743859)]
        void ResetCursor();
        [DispId(1610743860)]
        void ResetFont();
        [DispId(1610743861)]
        void ResetForeColor();
        [DispId(1610743862)]
        void ResetRightToLeft();
        [DispId(1610743863)]
        void Refresh();
        [DispId(1610743864)]
        void ResetText();
        /// <summary>
        /// InvokeRequired and the Invoke family let a caller on another thread marshal work to the
        /// control's UI thread; check InvokeRequired first, and pair each BeginInvoke with
        /// EndInvoke to collect the result or exception.
        /// </summary>
        [DispId(1610743865)]
        bool InvokeRequired
        {
            get;
        }
        /// <summary>
        /// The args array is passed as the delegate's parameters; the BeginInvoke overload further
        /// down, which has no arguments, carries its own id.
        /// </summary>
        [DispId(1610743866)]
        IAsyncResult BeginInvoke(Delegate method, object[] args);
        [DispId(1610743867)]
        object EndInvoke(IAsyncResult asyncResult);
        [DispId(1610743868)]
        object Invoke(Delegate method, object[] args);
        [DispId(1610743870)]
        Rectangle Bounds
        {
            get;
            set;
        }
        [DispId(1610743871)]
        Size GetPreferredSize(Size proposedSize);
        [DispId(1610743872)]
        Rectangle DisplayRectangle
        {
            get;
        }
        [DispId(1610743873)]
        ControlBindingsCollection DataBindings
        {
            get;
        }
        [DispId(1610743874)]
        BindingContext BindingContext
        {
            get;
            set;
        }
        [DispId(1610743877)]
        string AccessibleDefaultActionDescription
        {
            get;
            set;
        }
        [DispId(1610743879)]
        string AccessibleDescription
        {
            get;
            set;
        }
        [DispId(1610743881)]
        string AccessibleName
        {
            get;
            set;
        }
        [DispId(1610743893)]
        void ResetBindings();
        [DispId(1610743896)]
        int Bottom
        {
            get;
        }
        [DispId(1610743898)]
        bool CanFocus
        {
            get;
        }
        [DispId(1610743899)]
        bool CanSelect
        {
            get;
        }
        [DispId(1610743900)]
        bool Capture
        {
            get;
            set;
        }
        [DispId(1610743902)]
        bool CausesValidation
        {
            get;
            set;
        }
        [DispId(1610743906)]
        Rectangle ClientRectangle
        {
            get;
        }
        [DispId(1610743907)]
        Size ClientSize
        {
            get;
            set;
        }
        /// <summary>
        /// On Control, CompanyName, ProductName and ProductVersion are read from the assembly
        /// attributes of the implementing control's assembly, not from the host application.
        /// </summary>
        [DispId(1610743911)]
        string CompanyName
        {
            get;
        }
        [DispId(1610743912)]
        bool ContainsFocus
        {
            get;
        }
        /// <summary>
        /// Controls returns the live child collection, so adding or removing through it changes the
        /// control's children directly.
        /// </summary>
        [DispId(1610743917)]
        Control.ControlCollection Controls
        {
            get;
        }
        [DispId(1610743918)]
        bool Created
        {
            get;
        }
        [DispId(1610743921)]
        bool IsDisposed
        {
            get;
        }
        [DispId(1610743922)]
        bool Disposing
        {
            get;
        }
        [DispId(1610743933)]
        bool HasChildren
        {
            get;
        }
        /// <summary>
        /// Height, Left, Location, Size, Top, Width and Bounds all describe one rectangle, so
        /// setting any of them moves or resizes the same control.
        /// </summary>
        [DispId(1610743934)]
        int Height
        {
            get;
            set;
        }
        [DispId(1610743936)]
        bool IsHandleCreated
        {
            get;
        }
        [DispId(1610743937)]
        bool IsAccessible
        {
            get;
            set;
        }
        [DispId(1610743939)]
        bool IsMirrored
        {
            get;
        }
        [DispId(1610743940)]
        int Left
        {
            get;
            set;
        }
        [DispId(1610743942)]
        Point Location
        {
            get;
            set;
        }
        [DispId(1610743950)]
        string Name
        {
            get;
            set;
        }
        [DispId(1610743952)]
        Control Parent
        {
            get;
            set;
        }
        [DispId(1610743954)]
        string ProductName
        {
            get;
        }
        [DispId(1610743955)]
        string ProductVersion
        {
            get;
        }
        [DispId(1610743956)]
        bool RecreatingHandle
        {
            get;
        }
        [DispId(1610743957)]
        Region Region
        {
            get;
            set;
        }
        [DispId(1610743961)]
        int Right
        {
            get;
        }
        [DispId(1610743964)]
        Size Size
        {
            get;
            set;
        }
        [DispId(1610743968)]
        int TabIndex
        {
            get;
            set;
        }
        [DispId(1610743976)]
        object Tag
        {
            get;
            set;
        }
        [DispId(1610743980)]
        int Top
        {
            get;
            set;
        }
        [DispId(1610743982)]
        Control TopLevelControl
        {
            get;
        }
        [DispId(1610743983)]
        bool UseWaitCursor
        {
            get;
            set;
        }
        [DispId(1610743985)]
        bool Visible
        {
            get;
            set;
        }
        [DispId(1610743989)]
        int Width
        {
            get;
            set;
        }
        [DispId(1610744017)]
        Size PreferredSize
        {
            get;
        }
        [DispId(1610744084)]
        IAsyncResult BeginInvoke(Delegate method);
        [DispId(1610744085)]
        void BringToFront();
        [DispId(1610744086)]
        bool Contains(Control ctl);
        [DispId(1610744087)]
        Graphics CreateGraphics();
        [DispId(1610744088)]
        void CreateControl();
        [DispId(1610744090)]
        void DrawToBitmap(Bitmap bitmap, Rectangle targetBounds);
        [DispId(1610744091)]
        Form FindForm();
        [DispId(1610744092)]
        bool Focus();
        [DispId(1610744094)]
        Control GetChildAtPoint(Point pt);
        [DispId(1610744095)]
        IContainerControl GetContainerControl();
        [DispId(1610744096)]
        Control GetNextControl(Control ctl, bool forward);
        [DispId(1610744097)]
        void Hide();
        /// <summary>
        /// Every overload gets its own DispId because a dispatch interface does not resolve
        /// overloads by parameter list; late-bound callers pick an overload by its id, not by the
        /// arguments they pass.
        /// </summary>
        [DispId(1610744098)]
        void Invalidate(Region Region);
        [DispId(1610744099)]
        void Invalidate(Region Region, bool invalidateChildren);
        [DispId(1610744100)]
        void Invalidate();
        [DispId(1610744101)]
        void Invalidate(bool invalidateChildren);
        [DispId(1610744102)]
        void Invalidate(Rectangle rc);
        [DispId(1610744103)]
        void Invalidate(Rectangle rc, bool invalidateChildren);
        [DispId(1610744104)]
        object Invoke(Delegate method);
        [DispId(1610744105)]
        void PerformLayout();
        [DispId(1610744106)]
        void PerformLayout(Control affectedControl, string affectedProperty);
        [DispId(1610744107)]
        Point PointToClient(Point p);
        [DispId(1610744108)]
        Point PointToScreen(Point p);
        [DispId(1610744110)]
        Rectangle RectangleToClient(Rectangle r);
        [DispId(1610744111)]
        Rectangle RectangleToScreen(Rectangle r);
        /// <summary>
        /// Pair SuspendLayout with ResumeLayout around batch changes; ResumeLayout(false) lifts the
        /// suspension without performing the pending layout at once.
        /// </summary>
        [DispId(1610744112)]
        void ResumeLayout();
        [DispId(1610744113)]
        void ResumeLayout(bool PerformLayout);
        [DispId(1610744114)]
        void Scale(float ratio);
        [DispId(1610744115)]
        void Scale(float dx, float dy);
        [DispId(1610744116)]
        void Scale(SizeF factor);
        [DispId(1610744117)]
        void Select();
        [DispId(1610744118)]
        bool SelectNextControl(Control ctl, bool forward, bool tabStopOnly, bool nested, bool wrap);
        [DispId(1610744119)]
        void SendToBack();
        /// <summary>
        /// SetBounds takes pixel values in the parent's client coordinates, setting position and
        /// size in one call.
        /// </summary>
        [DispId(1610744120)]
        void SetBounds(int x, int y, int Width, int Height);
        [DispId(1610744122)]
        void Show();
        [DispId(1610744123)]
        void SuspendLayout();
        [DispId(1610744124)]
        void Update();
        [DispId(1610744125)]
        ImeMode ImeMode
        {
            get;
            set;
        }
        [DispId(1610744129)]
        void ResetImeMode();
        /// <summary>
        /// These members mirror ScrollableControl; the AutoScrollPosition getter reports negative
        /// offsets, so content scrolled 50 pixels down reads as (0, -50), while the setter takes
        /// positive values.
        /// </summary>
        [DispId(1610744130)]
        bool AutoScroll
        {
            get;
            set;
        }
        [DispId(1610744132)]
        Size AutoScrollMargin
        {
            get;
            set;
        }
        [DispId(1610744134)]
        Point AutoScrollPosition
        {
            get;
            set;
        }
        [DispId(1610744136)]
        Size AutoScrollMinSize
        {
            get;
            set;
        }
        [DispId(1610744138)]
        HScrollProperties HorizontalScroll
        {
            get;
        }
        [DispId(1610744139)]
        VScrollProperties VerticalScroll
        {
            get;
        }
        [DispId(1610744141)]
        void ScrollControlIntoView(Control activeControl);
        [DispId(1610744144)]
        void SetAutoScrollMargin(int x, int y);
        [DispId(1610744147)]
        bool ValidateChildren();
        /// <summary>
        /// These members mirror ContainerControl; with Validate(true), the AutoValidate setting
        /// decides whether validation runs at all.
        /// </summary>
        [DispId(1610744149)]
        Control ActiveControl
        {
            get;
            set;
        }
        /// <summary>
        /// Scaling uses the ratio of CurrentAutoScaleDimensions to AutoScaleDimensions; a control
        /// designed at 96 by 96 and running at 144 by 144 scales by 1.5.
        /// </summary>
        [DispId(1610744151)]
        SizeF AutoScaleDimensions
        {
            get;
            set;
        }
        [DispId(1610744157)]
        SizeF CurrentAutoScaleDimensions
        {
            get;
        }
        [DispId(1610744158)]
        Form ParentForm
        {
            get;
        }
        [DispId(1610744159)]
        void PerformAutoScale();
        [DispId(1610744160)]
        bool Validate();
        [DispId(1610744161)]
        bool Validate(bool checkAutoValidate);
        /// <summary>
        /// BorderStyle is the UserControl member that closes the standard Windows Forms part of the
        /// interface.
        /// </summary>
        [DispId(1610744168)]
        BorderStyle BorderStyle
        {
            get;
            set;
        }
        /// <summary>
        /// The members from here on belong to this control; CCSProject exposes a CCProject object
        /// to COM callers.
        /// </summary>
        [DispId(1610744174)]
        CCProject CCSProject
        {
            get;
            set;
        }
        /// <summary>
        /// OMWrapper uses the same DD.GUI.COblectModelWrapper type that the sync commands, such as
        /// SyncCommandGetCatalog, receive.
        /// </summary>
        [DispId(1610744176)]
        DD.GUI.COblectModelWrapper OMWrapper
        {
            get;
            set;
        }
        /// <summary>
        /// Connections are passed as name strings here, as they are in ValidateXmlPath and in the
        /// sync commands.
        /// </summary>
        [DispId(1610744178)]
        string CurrentConnection
        {
            get;
            set;
        }
        [DispId(1610744186)]
        void UpdateKeys();
        [DispId(1610744187)]
        void LoadConnections();
        [DispId(1610744188)]
        string Undelimiter(string keyword, string leftDelimiter, string rightDelimiter);
        [DispId(1610744189)]
        bool IsFileEditable(ICCSFile file, bool force);
        /// <summary>
        /// Queries are addressed by a name string in CreateQuery, GetQueryXml, IsNameTaken and
        /// GenerateQueryName, while query content crosses the interface as an XML string.
        /// </summary>
        [DispId(1610744190)]
        void CreateQuery(string queryXml, string queryName);
        [DispId(1610744191)]
        string GetQueryXml(string queryName);
        /// <summary>
        /// This group uses small ids from 100 up, apart from the large block above; any new member
        /// needs an id no other member here uses, or late-bound callers would reach the wrong
        /// member.
        /// </summary>
        [DispId(100)]
        string[] GetQueriesList();
        /// <summary>
        /// Besides the name, IsNameTaken takes two flags, query and tables, so the caller chooses
        /// which kinds of names are checked.
        /// </summary>
        [DispId(102)]
        bool IsNameTaken(string Name, bool query, bool tables);
        [DispId(103)]
        string GenerateQueryName();
        /// <summary>
        /// Silent is a plain read/write flag exposed to COM at DispId 104.
        /// </summary>
        [DispId(104)]
        bool Silent
        {
            get;
            set;
        }
        [DispId(105)]
        bool ValidateXmlPath(string connectionName, string xmlPath);
    }
}
