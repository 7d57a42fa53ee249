namespace CCPROJECTLib {
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Defines the CCPage interface to manipulate the ContentCenter page object in Project Tree.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("2AAABFC8-28F1-4CD6-9C03-FFAFEEA94F45")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface ICCPage : ICCComponent {
        
        /// <summary>
        /// Retrieves a read-only (custom) string property specified by input parameter Name.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
        string getProperty([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// Sets/adds a read-only (custom) property for an existing page specified by input parameters Name and 
        /// Value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void putProperty([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string Value);
        
        /// <summary>
        /// Removes a read-only (custom) string property specified by input parameter Name.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void removeProperty([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// Retrieves variant property.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(109)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Struct)]
        object getPropertyVariant([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// Sets/adds variant property.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(110)]
        void putPropertyVariant([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.Struct)] object Value);
        
        /// <summary>
        /// Internal method to clean up everything.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(112)]
        void eliminate();
        
        /// <summary>
        /// Declaration order in this imported interface sets the vtable slot each method binds to,
        /// so this entry must stay between eliminate and CleanUp. Moving, adding or removing a
        /// method here shifts every later slot and sends early-bound calls to the wrong native
        /// method, even though the DispId values stay the same. DispId 113 is used only for
        /// late-bound dispatch calls. The method takes no arguments and returns nothing, so any
        /// native failure shows up only as an exception from the interop layer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(113)]
        void initCollections();
        
        /// <summary>
        /// Releases allocated resources.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(114)]
        void CleanUp();
        
        /// <summary>
        /// Retrieves the component specified by the BSTR parameter if it exists within the page.
        /// </summary>
        /// <remarks>
        ///             When searching for components, this method first searches through the named components, then the paths 
        ///			of the components.
        ///
        ///		</remarks>
        [System.Runtime.InteropServices.DispIdAttribute(61)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        CCComponent getComponentByName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string sName);
        
        /// <summary>
        /// Converts an HTML template to one that the Template Processor can parse.
        /// </summary>
        /// <remarks>
        ///             This method begins the conversion of an HTML template to the content of the XML document that will 
        ///			represent the page’s components. This method is meant to be called on Save of the HTML Editor to make 
        ///			whatever changes necessary to template before sending it along to specialized templates. 
        ///
        ///		</remarks>
        [System.Runtime.InteropServices.DispIdAttribute(67)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
        string transformTemplate();
        
        /// <summary>
        /// Changes the type of the page.
        /// </summary>
        /// <remarks>
        ///             This method changes the page from one specific page type to a different page type. The page type 
        ///			specified in the first parameter must correspond to a valid template file in the eStore 
        ///			&lt;TemplateFiles&gt; node. Once the method has been executed successfully, the tab order will have 
        ///			automatically been corrected and in some cases, other default page information. This method is primarily 
        ///			used in eBD when adding a new Page within the a project. 
        ///
        ///		</remarks>
        [System.Runtime.InteropServices.DispIdAttribute(68)]
        void changeType([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string sNewType);
        
        /// <summary>
        /// Disables or reenables the firing of the OnPropertyChAnges event.
        /// </summary>
        /// <remarks>
        ///             The OnPropertyChAnges event fires whenever an action is made in the layout that could affect the bind 
        ///			list of the page package, allowing for automatic updating on the property page. Setting 
        ///			bFireEvent to false turns the firing off for multiple property calls such as adding pages and 
        ///			toggling colors. If bFireEvent is true, class initialization must happen normally; if it is false, class 
        ///			initialization will not happen automatically but must be called by any page package property sheet for 
        ///			initial setup.
        ///
        ///		</remarks>
        [System.Runtime.InteropServices.DispIdAttribute(69)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
        string get_templateReflection([System.Runtime.InteropServices.InAttribute()] bool bFireEvent);
        
        /// <summary>
        /// Disables or reenables the firing of the OnPropertyChAnges event.
        /// </summary>
        /// <remarks>
        ///             The OnPropertyChAnges event fires whenever an action is made in the layout that could affect the bind 
        ///			list of the page package, allowing for automatic updating on the property page. Setting 
        ///			bFireEvent to false turns the firing off for multiple property calls such as adding pages and 
        ///			toggling colors. If bFireEvent is true, class initialization must happen normally; if it is false, class 
        ///			initialization will not happen automatically but must be called by any page package property sheet for 
        ///			initial setup.
        ///
        ///		</remarks>
        [System.Runtime.InteropServices.DispIdAttribute(69)]
        void set_templateReflection([System.Runtime.InteropServices.InAttribute()] bool bFireEvent, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string pVal);
        
        /// <summary>
        /// Copies source text into the ContentCenter object for pasting elsewhere.
        /// </summary>
        /// <remarks>
        ///             Many times, copying of a component means that it is cut from its current location as well. Therefore, 
        ///			the source text parameter (BSTR) takes either a template string to set or an empty string to clear the 
        ///			fPasted flag, whichever the case may be. 
        ///
        ///		</remarks>
        [System.Runtime.InteropServices.DispIdAttribute(70)]
        void copy([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string bstrText);
        
        /// <summary>
        /// Performs the paste functionality.
        /// </summary>
        /// <remarks>
        ///             Paste nodes are special text elements in XML that act as a container for a container. This method takes 
        ///			an iterator through the collection of nodes called pCollection that will be pasted into the page. 
        ///
        ///		</remarks>
        [System.Runtime.InteropServices.DispIdAttribute(71)]
        void paste([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] ICCElementCollection pCollection);
        
        /// <summary>
        /// Makes modifications to an HTML template to transform it from a WYSIWYG-specific format to the Template 
        /// Processor-friendly runtime format.
        /// </summary>
        /// <remarks>
        ///             Converts the component placeholders to a component tag format, the quality properties to a 
        ///			compliant format (\types\EssentialProperties.cct is a good indicator of what will not work properly 
        ///			with XML parsers) and resets the correct tab index (increments of 5). If the function encounters 
        ///			components that have not been initialized, it will try to place them in their correct locations, but it is 
        ///			not guaranteed to do so perfectly. For example, your Solution Links may be placed at the end of your 
        ///			head panel instead of where you expect them to be.
        ///
        ///		</remarks>
        [System.Runtime.InteropServices.DispIdAttribute(74)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
        string convertTemplate([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string sHTML);
        
        /// <summary>
        /// Returns a Feature Component by its Name.
        /// </summary>
        /// <remarks>
        ///             Returns a Feature Component by its Name. For this to work the feature components need to be parsed.
        ///		</remarks>
        [System.Runtime.InteropServices.DispIdAttribute(79)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        CCComponent getFeatureByName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string sName);
        
        /// <summary>
        /// Accepts a location to the source file for this Content Center object and attempts to create a Document 
        /// Object Model object from it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        void Load([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string Source);
        
        /// <summary>
        /// Saves the component by calling its Save method.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        void Save([System.Runtime.InteropServices.InAttribute()] PagePart part);
        
        /// <summary>
        /// Creates an empty Page XML file at the specified path as a wrapper around empty XML data.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        void createEmpty([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string sName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string sPath);
        
        /// <summary>
        /// Pastes the content view of the object specified into Page Designer's workspace using the select option 
        /// (appends the content to the end of the document).
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        void pasteHTML([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string sHTML);
        
        /// <summary>
        /// Retrieves the component specified by the BSTR parameter assuming it exists within the page.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        CCComponent getComponentByID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string sID);
        
        /// <summary>
        /// Generates code into all representation objects
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        void generate();
        
        /// <summary>
        /// Saves the workspace content and publishes the page.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        void publish();
        
        /// <summary>
        /// Disables or re-enables the firing of the OnPropertyChAnges event.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
        string get_TemplateContent([System.Runtime.InteropServices.InAttribute()] bool bFireEvent);
        
        /// <summary>
        /// Disables or re-enables the firing of the OnPropertyChAnges event.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        void set_TemplateContent([System.Runtime.InteropServices.InAttribute()] bool bFireEvent, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string pVal);
        
        /// <summary>
        /// Moves this page to a different site Navigation Tree location.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(26)]
        void move([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string sPath);
        
        /// <summary>
        /// Renames the content of this page with the new page name.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(27)]
        void rename([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string sNewName);
        
        /// <summary>
        /// Retrieves the component the cursor currently resides in.
        /// </summary>
        /// <remarks>
        ///             This method retrieves the component the cursor currently resides in. This is determined by the code a 
        ///			the cursor’s position. Then, it uses that position to resolve which component object is at that spot in the 
        ///			code. Its main purpose is to return the component that has the cursor in it.
        ///
        ///		</remarks>
        [System.Runtime.InteropServices.DispIdAttribute(29)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        CCComponent getCurrentComponent([System.Runtime.InteropServices.InAttribute()] bool bContainer);
        
        /// <summary>
        /// Retrieves all components with a specific name.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(30)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        ICCElementCollection getComponentsByName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string sName);
        
        /// <summary>
        /// Call for the parent component to handle the change.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(32)]
        void ChildChanged([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] CCComponent pComp, [System.Runtime.InteropServices.InAttribute()] ObjectChangeType Type);
        
        /// <summary>
        /// Synchronizes the footprint data of all the source files that make up the page.
        /// </summary>
        /// <remarks>
        ///             This method calculates a checksum of the data contained in the representation object and stores it as a 
        ///			delta in the respective meta file. The next time this page is synchronized, the checksum of the new 
        ///			data at the representation object is compared to the stored version stored in the respective meta file. 
        ///			If the two checksums do not match, then the modified date of the source file is updated to the current 
        ///			time. If the two checksums match, nothing happens because the source file is in sync with the 
        ///			representation object.
        ///
        ///		</remarks>
        [System.Runtime.InteropServices.DispIdAttribute(33)]
        void synchronize();
        
        /// <summary>
        /// Finds a running component object with its specific code in the text
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(35)]
        void findComponentInText([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] CCComponent pVal);
        
        /// <summary>
        /// Retrieve pretty-printed XML for the current page, or pretty-printed XML from HTML text.  This is a 
        /// read-only property.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(36)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
        string get_pageXML([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string bstrTemplate);
        
        /// <summary>
        /// Get or set the page's footprint dirty state to ensure the file gets saved next time ProjectService publishes 
        /// the page.
        /// </summary>
        /// <remarks>
        ///             Sets the dirty state of the book keeping for when the project is saved. This method checks to see if the 
        ///			book keeping file has changed since the last time the project was opened. 
        ///
        ///		</remarks>
        [System.Runtime.InteropServices.DispIdAttribute(37)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.VariantBool)]
        bool get_DirtyState([System.Runtime.InteropServices.InAttribute()] PagePart part);
        
        /// <summary>
        /// Get or set the page's footprint dirty state to ensure the file gets saved next time ProjectService publishes 
        /// the page.
        /// </summary>
        /// <remarks>
        ///             Sets the dirty state of the book keeping for when the project is saved. This method checks to see if the 
        ///			book keeping file has changed since the last time the project was opened. 
        ///
        ///		</remarks>
        [System.Runtime.InteropServices.DispIdAttribute(37)]
        void set_DirtyState([System.Runtime.InteropServices.InAttribute()] PagePart part, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.VariantBool)] bool pVal);
        
        /// <summary>
        /// Retrieves the component at that position in the text if it exists within the page.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(38)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        CCComponent getComponentByPosInText([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string bstrText, [System.Runtime.InteropServices.InAttribute()] int lPos);
        
        /// <summary>
        /// Retrieves the content of the associated Service Template. Generally used by the HTML Editor when the 
        /// associated Service Template changes, to refresh the content of the page. This method was previously called 
        /// Load.
        /// </summary>
        /// <remarks>
        ///             This method is only supported for CCPages contained inside CCService objects, and is only fully 
        ///			functional if that service actually has an associated Service Template to load.
        ///
        ///		</remarks>
        [System.Runtime.InteropServices.DispIdAttribute(39)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
        string get_serviceTemplateContent(bool bGenerate);
        
        /// <summary>
        /// Retrieves the content of the associated Service Template. Generally used by the HTML Editor when the 
        /// associated Service Template changes, to refresh the content of the page. This method was previously called 
        /// Load.
        /// </summary>
        /// <remarks>
        ///             This method is only supported for CCPages contained inside CCService objects, and is only fully 
        ///			functional if that service actually has an associated Service Template to load.
        ///
        ///		</remarks>
        [System.Runtime.InteropServices.DispIdAttribute(39)]
        void set_serviceTemplateContent(bool bGenerate, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string pVal);
        
        /// <summary>
        /// Sets or retrieves the last set or retrieved content from Load or Save, depending on the 
        /// [in]representation type as described above.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(40)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
        string get_originalTemplateContent([System.Runtime.InteropServices.InAttribute()] bool bGenerate);
        
        /// <summary>
        /// Sets or retrieves the last set or retrieved content from Load or Save, depending on the 
        /// [in]representation type as described above.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(40)]
        void set_originalTemplateContent([System.Runtime.InteropServices.InAttribute()] bool bGenerate, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string pVal);
        
        /// <summary>
        /// Navigates to a specific page location based on the first parameter passed in. 
        /// </summary>
        /// <remarks>
        ///             This method works in cooperation w/ the HtmlDesignView navigateTo method, in such a way that it 
        ///			expects to receive an sId as a parameter if the cursor is in layout mode or a bookmark string if the 
        ///			cursor is in code mode. If the cursor is in design mode and the sID corresponds to components that have 
        ///			specific elements (ex. images or links), it will attempt to highlight those elements and bring them into 
        ///			view.
        ///
        ///		</remarks>
        [System.Runtime.InteropServices.DispIdAttribute(41)]
        void navigateToTemplateBlock([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string sID);
        
        /// <summary>
        /// Retrieves the component(s) that match a component type.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(200)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        ICCElementCollection getComponentsByType([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string sTypeName);
        
        /// <summary>
        /// Determines if the page has been modified externally or not.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(201)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.VariantBool)]
        bool get_ModifiedExternally(PagePart part);
        
        /// <summary>
        /// Loads a specific part of the HTML Deign file.
        /// </summary>
        /// <remarks>
        ///             This method allows the user to load a content, layout, code or structure part of the HTML Design file. 
        ///			Call this method with PagePart.pagePartNone will load the whole file.
        ///
        ///		</remarks>
        [System.Runtime.InteropServices.DispIdAttribute(202)]
        void loadPart([System.Runtime.InteropServices.InAttribute()] PagePart part);
        
        /// <summary>
        /// Performs the copy range function.
        /// </summary>
        /// <remarks>
        ///             This method takes the HTML code (sHTML) and Design code (sHTMLDesign) and copies the XML code 
        ///			session from the collection. This method is used in Visual Studio Development Environment integration. 
        ///
        ///		</remarks>
        [System.Runtime.InteropServices.DispIdAttribute(205)]
        void copyRange([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] ICCElementCollection pCollection, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string sHTML, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string sHTMLDesign);
        
        /// <summary>
        /// Navigates the cursor to a specified component in the HTML editor.
        /// </summary>
        /// <remarks>
        ///             This method positions the cursor at the place previously defined by the IDispatch object sent to the 
        ///			method, in the properties in the method’s parameter pComp (a dispatch object), will contain where that 
        ///			component expects the cursor to have ended up. This method is closely connected to the 
        ///			component-specific methods elementsSetCursorPosition and BlocksSetCursorPosition, which both 
        ///			expect the CCBrowser object (which is the component/dispatch object sent to navigateTo) to probably 
        ///			contain the properties, “line” and “column”. 
        ///
        ///		</remarks>
        [System.Runtime.InteropServices.DispIdAttribute(206)]
        void navigateTo([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] CCComponent pComp);
        
        /// <summary>
        /// Retrieves all component which are partially selected in the page.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(208)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        ICCElementCollection GetPartiallySelectedComponents();
        
        /// <summary>
        /// Pastes the selected components in the current place in the page.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(209)]
        void PasteSelectedComponents([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] CCComponent pInto, [System.Runtime.InteropServices.InAttribute()] bool bCut);
        
        /// <summary>
        /// Performs command specific to the given command identifier.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(210)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Struct)]
        object ExecCommand([System.Runtime.InteropServices.InAttribute()] int lCommand, [System.Runtime.InteropServices.InAttribute()] int lCommandOption, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.Struct)] object varIn1, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.Struct)] object varIn2);
        
        /// <summary>
        /// Queries the status of the specified command identifier.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(211)]
        void QueryStatus([System.Runtime.InteropServices.InAttribute()] int lCommand, out int plStatus, [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] out string pbstrStatus);
        
        /// <summary>
        /// Retrieves the actual XML and the "code-view" representation of the whole page, when specific component is 
        /// being modified in the layour view.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(212)]
        void GetPageXMLWithStructure([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string bstrTemplate, [System.Runtime.InteropServices.InAttribute()] int iCursorPos, [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] out string pbstrXML, [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] out string pbstrStructure);
        
        /// <summary>
        /// Retrieves the feature component with a specific ID.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(213)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        CCComponent getFeatureByID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string sID);
        
        /// <summary>
        /// Sets the paste parent of the given pipe.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(214)]
        void setPasteParent([System.Runtime.InteropServices.MarshalAs(UnmanagedType.IUnknown)] object pPasteParent);
        
        /// <summary>
        /// Pastes one (last copied) or more latest script component independently from the scripting dlg.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(215)]
        void pasteActionsCode();
        
        /// <summary>
        /// Determines if specific component cab be pasted in the current place.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(216)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.VariantBool)]
        bool isPastePossible([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string sCheckParam);
        
        /// <summary>
        /// Retrieves the selected component.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(217)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        CCComponent getSelectedComponent([System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] out string sComponentText);
        
        /// <summary>
        /// Accepts a CCPanel as an output parameter and assigns its value if possible.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(218)]
        void getHeadPanel([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] out CCComponent pPanel);
        
        /// <summary>
        /// Replaces text for XMLModel
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(219)]
        void ReplaceText([System.Runtime.InteropServices.InAttribute()] int lStart, [System.Runtime.InteropServices.InAttribute()] int lEnd, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string strNewText);
        
        /// <summary>
        /// Sets the selected component.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5184)]
        void setSelectedComponent([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] CCComponent pComponent);
        
        /// <summary>
        /// Publishes the Service Pages attached to the service.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5185)]
        void publishLinkedServicePages();
        
        /// <summary>
        /// Checks whether any of the Service Features controlled by the specified Service are linked to a component on 
        /// the page.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5186)]
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.VariantBool)]
        bool isFeaturesLinked([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] CCComponent pComponent);
        
        /// <summary>
        /// Corrects the paths of the service files after project renaming.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5183)]
        void updatePaths([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.IDispatch)] object pDir, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string sOldPath);
        
        /// <summary>
        /// Recalculates initial path ID corresponding to initial project folder
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5187)]
        void recalculatePathID();
        string Path { [return: MarshalAs(UnmanagedType.BStr)] get; }
        DesignMode DesignMode { get; }
    }
}
