/*
 * Declares, for COM late binding, an add_ and a remove_ method for each of a long list of control
 * events, so an IDispatch client can attach or detach a handler by calling the matching method.
 * Each pair's DispIds are consecutive, with the remove ID one above the add ID. Every ID is fixed
 * explicitly rather than taken from declaration order. General control events come first, and
 * three events named for this control (OnClickItem, AllDDTabsClosed and ResizeTree) close the
 * list. Handlers are typed EventHandler for some events and object for the rest, and the interface
 * holds no state.
 */
using System;
using System.Runtime.InteropServices;

namespace DataDictionaryTree.DDTreeControl
{
	/// <summary>
	/// InterfaceIsIDispatch makes these methods reachable only through IDispatch, by DispId, with
	/// no vtable. Moving declarations around changes nothing for callers, while changing a DispId
	/// breaks any client that bound to the old number.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	internal interface _DDTreeControlEvents
	{
		/// <summary>
		/// Keep each pair's add ID and remove ID adjacent, add first, as every pair here does. A
		/// new pair needs two unused consecutive IDs, since each DispId must be unique within one
		/// dispatch interface.
		/// </summary>
		[DispId(1610743817)]
		void add_Disposed(EventHandler value);

		[DispId(1610743818)]
		void remove_Disposed(EventHandler value);

		[DispId(1610743885)]
		void add_AutoSizeChanged(EventHandler value);

		[DispId(1610743886)]
		void remove_AutoSizeChanged(EventHandler value);

		[DispId(1610743887)]
		void add_BackColorChanged(EventHandler value);

		[DispId(1610743888)]
		void remove_BackColorChanged(EventHandler value);

		[DispId(1610743889)]
		void add_BackgroundImageChanged(EventHandler value);

		[DispId(1610743890)]
		void remove_BackgroundImageChanged(EventHandler value);

		[DispId(1610743891)]
		void add_BackgroundImageLayoutChanged(EventHandler value);

		[DispId(1610743892)]
		void remove_BackgroundImageLayoutChanged(EventHandler value);

		[DispId(1610743894)]
		void add_BindingContextChanged(EventHandler value);

		[DispId(1610743895)]
		void remove_BindingContextChanged(EventHandler value);

		[DispId(1610743904)]
		void add_CausesValidationChanged(EventHandler value);

		[DispId(1610743905)]
		void remove_CausesValidationChanged(EventHandler value);

		[DispId(1610743909)]
		void add_ClientSizeChanged(EventHandler value);

		[DispId(1610743910)]
		void remove_ClientSizeChanged(EventHandler value);

		[DispId(1610743913)]
		void add_ContextMenuChanged(EventHandler value);

		[DispId(1610743914)]
		void remove_ContextMenuChanged(EventHandler value);

		[DispId(1610743915)]
		void add_ContextMenuStripChanged(EventHandler value);

		[DispId(1610743916)]
		void remove_ContextMenuStripChanged(EventHandler value);

		[DispId(1610743919)]
		void add_CursorChanged(EventHandler value);

		[DispId(1610743920)]
		void remove_CursorChanged(EventHandler value);

		[DispId(1610743923)]
		void add_DockChanged(EventHandler value);

		[DispId(1610743924)]
		void remove_DockChanged(EventHandler value);

		[DispId(1610743927)]
		void add_EnabledChanged(EventHandler value);

		[DispId(1610743928)]
		void remove_EnabledChanged(EventHandler value);

		[DispId(1610743929)]
		void add_FontChanged(EventHandler value);

		[DispId(1610743930)]
		void remove_FontChanged(EventHandler value);

		[DispId(1610743931)]
		void add_ForeColorChanged(EventHandler value);

		[DispId(1610743932)]
		void remove_ForeColorChanged(EventHandler value);

		/// <summary>
		/// DispIds jump between some neighbouring pairs, as from ForeColorChanged to here. An
		/// unused number in such a gap can take a new pair, provided both of its IDs stay unique in
		/// the interface.
		/// </summary>
		[DispId(1610743944)]
		void add_LocationChanged(EventHandler value);

		[DispId(1610743945)]
		void remove_LocationChanged(EventHandler value);

		[DispId(1610743948)]
		void add_MarginChanged(EventHandler value);

		[DispId(1610743949)]
		void remove_MarginChanged(EventHandler value);

		[DispId(1610743959)]
		void add_RegionChanged(EventHandler value);

		[DispId(1610743960)]
		void remove_RegionChanged(EventHandler value);

		[DispId(1610743962)]
		void add_RightToLeftChanged(EventHandler value);

		[DispId(1610743963)]
		void remove_RightToLeftChanged(EventHandler value);

		[DispId(1610743966)]
		void add_SizeChanged(EventHandler value);

		[DispId(1610743967)]
		void remove_SizeChanged(EventHandler value);

		[DispId(1610743970)]
		void add_TabIndexChanged(EventHandler value);

		[DispId(1610743971)]
		void remove_TabIndexChanged(EventHandler value);

		[DispId(1610743974)]
		void add_TabStopChanged(EventHandler value);

		[DispId(1610743975)]
		void remove_TabStopChanged(EventHandler value);

		[DispId(1610743978)]
		void add_TextChanged(EventHandler value);

		[DispId(1610743979)]
		void remove_TextChanged(EventHandler value);

		[DispId(1610743987)]
		void add_VisibleChanged(EventHandler value);

		[DispId(1610743988)]
		void remove_VisibleChanged(EventHandler value);

		[DispId(1610743993)]
		void add_Click(EventHandler value);

		[DispId(1610743994)]
		void remove_Click(EventHandler value);

		/// <summary>
		/// From here on some pairs take object instead of EventHandler. For those pairs the
		/// interface checks nothing about the delegate's type, so this declaration does not reject
		/// a handler of the wrong kind.
		/// </summary>
		[DispId(1610743995)]
		void add_ControlAdded(object value);

		[DispId(1610743996)]
		void remove_ControlAdded(object value);

		[DispId(1610743997)]
		void add_ControlRemoved(object value);

		[DispId(1610743998)]
		void remove_ControlRemoved(object value);

		[DispId(1610743999)]
		void add_DragDrop(object value);

		[DispId(1610744000)]
		void remove_DragDrop(object value);

		[DispId(1610744001)]
		void add_DragEnter(object value);

		[DispId(1610744002)]
		void remove_DragEnter(object value);

		[DispId(1610744003)]
		void add_DragOver(object value);

		[DispId(1610744004)]
		void remove_DragOver(object value);

		/// <summary>
		/// Unlike the drag events around it, DragLeave takes EventHandler, so it is the only pair
		/// in the drag group that gets a type check from its signature.
		/// </summary>
		[DispId(1610744005)]
		void add_DragLeave(EventHandler value);

		[DispId(1610744006)]
		void remove_DragLeave(EventHandler value);

		[DispId(1610744007)]
		void add_GiveFeedback(object value);

		[DispId(1610744008)]
		void remove_GiveFeedback(object value);

		[DispId(1610744009)]
		void add_HandleCreated(EventHandler value);

		[DispId(1610744010)]
		void remove_HandleCreated(EventHandler value);

		[DispId(1610744011)]
		void add_HandleDestroyed(EventHandler value);

		[DispId(1610744012)]
		void remove_HandleDestroyed(EventHandler value);

		[DispId(1610744013)]
		void add_HelpRequested(object value);

		[DispId(1610744014)]
		void remove_HelpRequested(object value);

		[DispId(1610744015)]
		void add_Invalidated(object value);

		[DispId(1610744016)]
		void remove_Invalidated(object value);

		[DispId(1610744020)]
		void add_PaddingChanged(EventHandler value);

		[DispId(1610744021)]
		void remove_PaddingChanged(EventHandler value);

		[DispId(1610744022)]
		void add_Paint(object value);

		[DispId(1610744023)]
		void remove_Paint(object value);

		[DispId(1610744024)]
		void add_QueryContinueDrag(object value);

		[DispId(1610744025)]
		void remove_QueryContinueDrag(object value);

		[DispId(1610744026)]
		void add_QueryAccessibilityHelp(object value);

		[DispId(1610744027)]
		void remove_QueryAccessibilityHelp(object value);

		[DispId(1610744028)]
		void add_DoubleClick(EventHandler value);

		[DispId(1610744029)]
		void remove_DoubleClick(EventHandler value);

		[DispId(1610744030)]
		void add_Enter(EventHandler value);

		[DispId(1610744031)]
		void remove_Enter(EventHandler value);

		[DispId(1610744032)]
		void add_GotFocus(EventHandler value);

		[DispId(1610744033)]
		void remove_GotFocus(EventHandler value);

		[DispId(1610744034)]
		void add_KeyDown(object value);

		[DispId(1610744035)]
		void remove_KeyDown(object value);

		[DispId(1610744036)]
		void add_KeyPress(object value);

		[DispId(1610744037)]
		void remove_KeyPress(object value);

		[DispId(1610744038)]
		void add_KeyUp(object value);

		[DispId(1610744039)]
		void remove_KeyUp(object value);

		[DispId(1610744040)]
		void add_Layout(object value);

		[DispId(1610744041)]
		void remove_Layout(object value);

		[DispId(1610744042)]
		void add_Leave(EventHandler value);

		[DispId(1610744043)]
		void remove_Leave(EventHandler value);

		[DispId(1610744044)]
		void add_LostFocus(EventHandler value);

		[DispId(1610744045)]
		void remove_LostFocus(EventHandler value);

		[DispId(1610744046)]
		void add_MouseClick(object value);

		[DispId(1610744047)]
		void remove_MouseClick(object value);

		[DispId(1610744048)]
		void add_MouseDoubleClick(object value);

		[DispId(1610744049)]
		void remove_MouseDoubleClick(object value);

		[DispId(1610744050)]
		void add_MouseCaptureChanged(EventHandler value);

		[DispId(1610744051)]
		void remove_MouseCaptureChanged(EventHandler value);

		[DispId(1610744052)]
		void add_MouseDown(object value);

		[DispId(1610744053)]
		void remove_MouseDown(object value);

		[DispId(1610744054)]
		void add_MouseEnter(EventHandler value);

		[DispId(1610744055)]
		void remove_MouseEnter(EventHandler value);

		[DispId(1610744056)]
		void add_MouseLeave(EventHandler value);

		[DispId(1610744057)]
		void remove_MouseLeave(EventHandler value);

		[DispId(1610744058)]
		void add_MouseHover(EventHandler value);

		[DispId(1610744059)]
		void remove_MouseHover(EventHandler value);

		[DispId(1610744060)]
		void add_MouseMove(object value);

		[DispId(1610744061)]
		void remove_MouseMove(object value);

		[DispId(1610744062)]
		void add_MouseUp(object value);

		[DispId(1610744063)]
		void remove_MouseUp(object value);

		[DispId(1610744064)]
		void add_MouseWheel(object value);

		[DispId(1610744065)]
		void remove_MouseWheel(object value);

		[DispId(1610744066)]
		void add_Move(EventHandler value);

		[DispId(1610744067)]
		void remove_Move(EventHandler value);

		[DispId(1610744068)]
		void add_PreviewKeyDown(object value);

		[DispId(1610744069)]
		void remove_PreviewKeyDown(object value);

		[DispId(1610744070)]
		void add_Resize(EventHandler value);

		[DispId(1610744071)]
		void remove_Resize(EventHandler value);

		[DispId(1610744072)]
		void add_ChangeUICues(object value);

		[DispId(1610744073)]
		void remove_ChangeUICues(object value);

		[DispId(1610744074)]
		void add_StyleChanged(EventHandler value);

		[DispId(1610744075)]
		void remove_StyleChanged(EventHandler value);

		[DispId(1610744076)]
		void add_SystemColorsChanged(EventHandler value);

		[DispId(1610744077)]
		void remove_SystemColorsChanged(EventHandler value);

		/// <summary>
		/// Validating takes object, while Validated, just below, takes EventHandler. A dispatch
		/// client must pass arguments that convert to these declared types, so changing either one
		/// alters what callers may send.
		/// </summary>
		[DispId(1610744078)]
		void add_Validating(object value);

		[DispId(1610744079)]
		void remove_Validating(object value);

		[DispId(1610744080)]
		void add_Validated(EventHandler value);

		[DispId(1610744081)]
		void remove_Validated(EventHandler value);

		[DispId(1610744082)]
		void add_ParentChanged(EventHandler value);

		[DispId(1610744083)]
		void remove_ParentChanged(EventHandler value);

		[DispId(1610744127)]
		void add_ImeModeChanged(EventHandler value);

		[DispId(1610744128)]
		void remove_ImeModeChanged(EventHandler value);

		[DispId(1610744142)]
		void add_Scroll(object value);

		[DispId(1610744143)]
		void remove_Scroll(object value);

		[DispId(1610744155)]
		void add_AutoValidateChanged(EventHandler value);

		[DispId(1610744156)]
		void remove_AutoValidateChanged(EventHandler value);

		/// <summary>
		/// This is a second AutoSizeChanged pair with its own DispIds. The _2 suffix keeps its
		/// method names distinct from the pair above within one interface, so the two cannot share
		/// a name.
		/// </summary>
		[DispId(1610744162)]
		void add_AutoSizeChanged_2(EventHandler value);

		[DispId(1610744163)]
		void remove_AutoSizeChanged_2(EventHandler value);

		/// <summary>
		/// Like AutoSizeChanged_2, this is a second AutoValidateChanged pair, kept apart from the
		/// first by its suffix and its own IDs.
		/// </summary>
		[DispId(1610744166)]
		void add_AutoValidateChanged_2(EventHandler value);

		[DispId(1610744167)]
		void remove_AutoValidateChanged_2(EventHandler value);

		/// <summary>
		/// IDs rise with declaration order throughout the list, so Load sits above ImeModeChanged,
		/// Scroll and AutoValidateChanged, though binding does not depend on that order.
		/// </summary>
		[DispId(1610744170)]
		void add_Load(EventHandler value);

		[DispId(1610744171)]
		void remove_Load(EventHandler value);

		/// <summary>
		/// TextChanged_2 likewise stands beside TextChanged with separate IDs. A client binding by
		/// DispId reaches one or the other, never both through a single call.
		/// </summary>
		[DispId(1610744172)]
		void add_TextChanged_2(EventHandler value);

		[DispId(1610744173)]
		void remove_TextChanged_2(EventHandler value);

		/// <summary>
		/// The last three pairs are the events named for this control. All of them take object
		/// handlers, so this interface does not fix their delegate types.
		/// </summary>
		[DispId(1610744180)]
		void add_OnClickItem(object value);

		[DispId(1610744181)]
		void remove_OnClickItem(object value);

		[DispId(1610744182)]
		void add_AllDDTabsClosed(object value);

		[DispId(1610744183)]
		void remove_AllDDTabsClosed(object value);

		/// <summary>
		/// ResizeTree holds the highest DispIds in the list, and any pair appended after it needs
		/// IDs not used anywhere above.
		/// </summary>
		[DispId(1610744184)]
		void add_ResizeTree(object value);

		[DispId(1610744185)]
		void remove_ResizeTree(object value);
	}
}
