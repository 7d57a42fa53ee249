/*
 * Declares managed views of COM types so .NET code can call one XML text-node interface and four
 * COM classes, plus three enums whose values cross the boundary as plain integers. No member has a
 * managed body; each is an interface slot or an extern that the runtime turns into a COM call.
 * Strings become BSTRs, object becomes a VARIANT and interfaces become COM pointers, as the
 * MarshalAs attributes direct, and a failing HRESULT is thrown as an exception. Creating a class
 * with new activates the COM class named by its Guid, and three of the classes name a source
 * interface through which their events reach managed handlers.
 */
namespace BraraDor {
    
    
    /// <summary>
    /// Because of ComImport, the runtime never expects a managed implementation, and casting a COM
    /// object to this interface makes the runtime QueryInterface for the Guid below, throwing
    /// InvalidCastException if the object lacks it. With no InterfaceType attribute the interface
    /// is treated as dual: early-bound calls go by vtable slot in declaration order, and late-bound
    /// calls go by DispId. COM interop does not carry base-interface members into the vtable, which
    /// is why node and character-data members are declared again here. Moving any one of them
    /// shifts every later slot.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4288)))]
    [System.Runtime.InteropServices.GuidAttribute("2933BF87-7B36-11D2-B20E-00C04F983E60")]
    public interface IXMLDOMText : BraraDor.IXMLDOMCharacterData {
        
        /// <summary>
        /// Read-only from managed code, since only a getter is declared. The BSTR that comes back
        /// is copied into a managed string and released by the marshaler, so callers have nothing
        /// to free.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string nodeName {
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Typed object and marshalled as a VARIANT (UnmanagedType.Struct), so it can carry a
        /// string, a number or nothing. A null reference assigned here crosses as an empty VARIANT,
        /// while DBNull.Value crosses as a VARIANT null. Getter and setter share DispId 3 as the
        /// get and put of one dispatch property and occupy two consecutive vtable slots, getter
        /// first.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        object nodeValue {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The In attribute makes the value travel one way only, so changes the COM side makes
            // to its copy of the VARIANT do not flow back into the managed object.
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// ComAliasName only records the type-library alias. The value crosses as the enum's
        /// underlying integer, so the DOMNodeType members must keep the numbers the COM side uses.
        /// </summary>
        [System.Runtime.InteropServices.ComAliasNameAttribute("BraraDor.DOMNodeType")]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        BraraDor.DOMNodeType nodeType {
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("BraraDor.DOMNodeType")]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The returned interface pointer is wrapped in a runtime callable wrapper. A null pointer
        /// from the COM side arrives as null, so callers must check the result before calling
        /// through it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        BraraDor.IXMLDOMNode parentNode {
            [System.Runtime.InteropServices.DispIdAttribute(6)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Typed IntPtr rather than an interface, so the marshaler hands back the raw pointer
        /// without wrapping, converting or releasing it. To call through it, convert it with
        /// Marshal.GetObjectForIUnknown or a similar call; nothing on the managed side releases it
        /// automatically.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        System.IntPtr childNodes {
            [System.Runtime.InteropServices.DispIdAttribute(7)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Returned as IXMLDOMNode whatever the child's actual kind. Casting the result to a
        /// narrower ComImport interface triggers a QueryInterface, which throws
        /// InvalidCastException if the object does not support it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        BraraDor.IXMLDOMNode firstChild {
            [System.Runtime.InteropServices.DispIdAttribute(8)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        BraraDor.IXMLDOMNode lastChild {
            [System.Runtime.InteropServices.DispIdAttribute(9)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        BraraDor.IXMLDOMNode previousSibling {
            [System.Runtime.InteropServices.DispIdAttribute(10)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// previousSibling and nextSibling move one node at a time, and each step is a separate COM
        /// call, so a loop over a long child list pays that cost for every node.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        BraraDor.IXMLDOMNode nextSibling {
            [System.Runtime.InteropServices.DispIdAttribute(11)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Another raw IntPtr, handled like childNodes: the runtime neither converts nor frees
        /// whatever it points to.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        System.IntPtr attributes {
            [System.Runtime.InteropServices.DispIdAttribute(12)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// refChild is a VARIANT rather than an interface, so it can hold either a node or nothing;
        /// passing null sends an empty VARIANT. newChild goes across as an interface pointer, and
        /// the node that comes back is wrapped like any other IXMLDOMNode result.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        BraraDor.IXMLDOMNode insertBefore([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] BraraDor.IXMLDOMNode newChild, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object refChild);
        
        /// <summary>
        /// Unlike insertBefore, both arguments here are interface pointers, so oldChild must be
        /// given as a node. PreserveSig is not set, so a failing HRESULT is thrown as an exception
        /// and the declared return value is the call's retval.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        BraraDor.IXMLDOMNode replaceChild([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] BraraDor.IXMLDOMNode newChild, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] BraraDor.IXMLDOMNode oldChild);
        
        /// <summary>
        /// childNode goes across as an interface pointer; a null argument is sent as a null
        /// pointer, and how that is handled is up to the COM side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        BraraDor.IXMLDOMNode removeChild([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] BraraDor.IXMLDOMNode childNode);
        
        /// <summary>
        /// Like insertBefore with no reference node, but the target position is not passed at all.
        /// The returned node is wrapped in the same way as the other node results.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        BraraDor.IXMLDOMNode appendChild([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] BraraDor.IXMLDOMNode newChild);
        
        /// <summary>
        /// In COM interop a bool return is marshalled by default as a VARIANT_BOOL, where true is
        /// -1 and false is 0. The marshaler converts it, so callers test the result as an ordinary
        /// bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool hasChildNodes();
        
        /// <summary>
        /// A third raw IntPtr. Like childNodes and attributes, it is not wrapped or released by the
        /// runtime.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        System.IntPtr ownerDocument {
            [System.Runtime.InteropServices.DispIdAttribute(18)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// deep crosses as a VARIANT_BOOL, so true is sent as -1 and false as 0. The copy comes
        /// back wrapped as an IXMLDOMNode.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        BraraDor.IXMLDOMNode cloneNode([System.Runtime.InteropServices.InAttribute()] bool deep);
        
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        string nodeTypeString {
            [System.Runtime.InteropServices.DispIdAttribute(21)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Read-write string property whose accessors share DispId 24. The setter's BSTR is
        /// allocated for the call and freed once the call returns, so the COM side cannot keep hold
        /// of that buffer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        string text {
            [System.Runtime.InteropServices.DispIdAttribute(24)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(24)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// DispIds here run 24, 22, 23, after 19 then 21 above. Declaration order is vtable order
        /// and is not sorted by DispId, so reordering these to follow the numbers would send
        /// early-bound calls to the wrong slots.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        bool specified {
            [System.Runtime.InteropServices.DispIdAttribute(22)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Comes back as a wrapped node or null, like the other node getters, so check it before
        /// use.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        BraraDor.IXMLDOMNode definition {
            [System.Runtime.InteropServices.DispIdAttribute(23)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// A VARIANT in both directions, like nodeValue. The runtime type of the object read back
        /// depends on which VARIANT type the COM side returns.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(25)]
        object nodeTypedValue {
            [System.Runtime.InteropServices.DispIdAttribute(25)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(25)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Declared as a method pair rather than a property because the getter returns a VARIANT
        /// while the setter takes a BSTR, and a C# property can have only one type. Both carry
        /// DispId 26 as the get and put of one dispatch property and take two consecutive vtable
        /// slots in this order.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(26)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object get_dataType();
        
        /// <summary>
        /// The type name crosses as a BSTR; a null string is sent as a null BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(26)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_dataType([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string dataTypeName);
        
        /// <summary>
        /// Read-only string: only a getter is declared, and its BSTR is converted and freed by the
        /// marshaler.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(27)]
        string XML {
            [System.Runtime.InteropServices.DispIdAttribute(27)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// stylesheet is passed as a node, not as a path. The whole output comes back as one BSTR,
        /// so a large result is copied into a single managed string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(28)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string transformNode([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] BraraDor.IXMLDOMNode stylesheet);
        
        /// <summary>
        /// queryString crosses as a BSTR. The matches come back as a node-list interface rather
        /// than an array, so they are read through that interface's own members.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(29)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        BraraDor.IXMLDOMNodeList selectNodes([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string queryString);
        
        /// <summary>
        /// Takes the same query string as selectNodes but returns a single wrapped node. A null
        /// pointer from the COM side arrives as null, so check the result before use.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(30)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        BraraDor.IXMLDOMNode selectSingleNode([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string queryString);
        
        /// <summary>
        /// Another bool that crosses as a VARIANT_BOOL and is converted by the marshaler.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(31)]
        bool parsed {
            [System.Runtime.InteropServices.DispIdAttribute(31)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// namespaceURI, prefix and baseName are read-only BSTR getters, each copied into a new
        /// managed string on every read.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(32)]
        string namespaceURI {
            [System.Runtime.InteropServices.DispIdAttribute(32)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(33)]
        string prefix {
            [System.Runtime.InteropServices.DispIdAttribute(33)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(34)]
        string baseName {
            [System.Runtime.InteropServices.DispIdAttribute(34)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// Returns nothing; outputObject is passed as an In VARIANT. The VARIANT itself is not
        /// copied back, so results can reach the caller only through the object it refers to.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(35)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void transformNodeToObject([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] BraraDor.IXMLDOMNode stylesheet, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object outputObject);
        
        /// <summary>
        /// From here the DispIds start at 109; the offset-based members below work on the string
        /// this property exposes. Setting it sends a BSTR that is freed after the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(109)]
        string data {
            [System.Runtime.InteropServices.DispIdAttribute(109)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(109)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Counts in the same 16-bit units a .NET string uses, so indices taken from a managed copy
        /// of data can be passed as offsets to the methods below.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(110)]
        int length {
            [System.Runtime.InteropServices.DispIdAttribute(110)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// offset and Count are plain 32-bit ints. Example: with data "abcdef", substringData(2, 3)
        /// gives "cde". Any failing HRESULT, for instance from an offset the COM side rejects, is
        /// thrown as an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(111)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string substringData([System.Runtime.InteropServices.InAttribute()] int offset, [System.Runtime.InteropServices.InAttribute()] int Count);
        /// <summary>
        /// Example: appendData("gh") on "abcdef" leaves "abcdefgh". The argument crosses as a BSTR
        /// that is freed after the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(112)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void appendData([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string data);
        
        /// <summary>
        /// Example: insertData(1, "X") on "abc" leaves "aXbc", with the new text placed before the
        /// character at the offset.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(113)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void insertData([System.Runtime.InteropServices.InAttribute()] int offset, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string data);
        
        /// <summary>
        /// Example: deleteData(1, 2) on "abcdef" removes "bc" and leaves "adef".
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(114)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void deleteData([System.Runtime.InteropServices.InAttribute()] int offset, [System.Runtime.InteropServices.InAttribute()] int Count);
        
        /// <summary>
        /// Acts as a delete followed by an insert at the same offset. Example: replaceData(1, 2,
        /// "Z") on "abcdef" leaves "aZdef".
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(115)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void replaceData([System.Runtime.InteropServices.InAttribute()] int offset, [System.Runtime.InteropServices.InAttribute()] int Count, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string data);
        
        /// <summary>
        /// Last slot of this interface. It returns IXMLDOMText, so the result needs no cast for
        /// further text calls. Example in the DOM model: splitText(2) on "abcdef" leaves "ab" in
        /// this node and returns a new node holding "cdef".
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(123)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        BraraDor.IXMLDOMText splitText([System.Runtime.InteropServices.InAttribute()] int offset);
    }
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("2D4160F7-B4E1-4B66-B9E0-50335319C62D")]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("BraraDor._IMessagesWindowEvents\0\0")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public partial class MessagesWindowClass : CCPROJECTLib.IMessagesWindow, BraraDor.MessagesWindow, BraraDor._IMessagesWindowEvents_Event {
        
        /// <summary>
        /// As a ComImport class, new creates the COM object through CoCreateInstance with the class
        /// Guid, and each extern member forwards to that object, with DispIds used for late-bound
        /// calls. The ComSourceInterfaces string names the event interface as a list ended by two
        /// null characters. Handlers added through _IMessagesWindowEvents_Event reach the object's
        /// events through that source interface. Priority crosses as its integer value, and sEntry
        /// crosses as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void AddLogEntry([System.Runtime.InteropServices.InAttribute()] CCPROJECTLib.CCMSGWINDOW_ENTRY_PRIORITY Priority, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sEntry);
        
        /// <summary>
        /// Takes nothing and returns nothing, but the HRESULT is still checked, so a failure
        /// surfaces as an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ClearLog();
        
        /// <summary>
        /// An explicit interface member, so it can be called only through a
        /// CCPROJECTLib.IMessagesWindow reference and not on a MessagesWindowClass variable. bShow
        /// crosses as a VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void CCPROJECTLib.IMessagesWindow.Show([System.Runtime.InteropServices.InAttribute()] bool bShow);
        
        /// <summary>
        /// sFindWhat crosses as a BSTR. The find members below are separate COM calls, and any
        /// ordering between them is kept by the COM object, not by these declarations.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void StartFind([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sFindWhat);
        
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void FinishFind();
        
        /// <summary>
        /// nLine and nPosition are plain 32-bit ints. pObject is marshalled as IDispatch, so a
        /// managed object passed here is exposed through a COM callable wrapper, and null goes
        /// across as a null pointer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void AddFindEntry([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sPath, [System.Runtime.InteropServices.InAttribute()] int nLine, [System.Runtime.InteropServices.InAttribute()] int nPosition, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sLine, [System.Runtime.InteropServices.InAttribute()] bool bOpened, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pObject);
        
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ClearFind();
        
        /// <summary>
        /// The argument crosses as an IDispatch pointer, so the COM side can call it late bound.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Initialize([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pCodeCharge);
        
        /// <summary>
        /// Carries a file and a line beside the text. Here the line is a BSTR rather than the int
        /// used by AddFindEntry, so it must be passed as text.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void AddLogEntryEx([System.Runtime.InteropServices.InAttribute()] CCPROJECTLib.CCMSGWINDOW_ENTRY_PRIORITY Priority, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sText, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sFile, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sLine);
        
        /// <summary>
        /// Results come back through three out BSTRs, each turned into a managed string by the
        /// marshaler, which then frees the BSTR, so the caller frees nothing. Priority and nIndex
        /// select the item, and the valid index range is kept by the COM object. If the HRESULT
        /// signals failure the call throws, and the out strings are never assigned.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetMsgItem([System.Runtime.InteropServices.InAttribute()] CCPROJECTLib.CCMSGWINDOW_ENTRY_PRIORITY Priority, [System.Runtime.InteropServices.InAttribute()] int nIndex, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] out string psText, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] out string psFile, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] out string psLine);
    }
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("A4AA5768-BFBA-441A-B4BB-F65C4C962961")]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("BraraDor._IPropertiesWindowEvents\0\0")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public partial class PropertiesWindowClass : CCPROJECTLib.IPropertiesWindow, BraraDor.PropertiesWindow, BraraDor._IPropertiesWindowEvents_Event {
        
        /// <summary>
        /// All three members are explicit implementations of CCPROJECTLib.IPropertiesWindow, so
        /// code must hold that interface to call them. objShow crosses as the integer of a
        /// CCPROJECTLib.PropertyObject value. varIn is a VARIANT that can carry any value or
        /// nothing, and bForceShow is sent as a VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void CCPROJECTLib.IPropertiesWindow.ShowProperties([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("BraraDor.PropertyObject")] CCPROJECTLib.PropertyObject objShow, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object varIn, [System.Runtime.InteropServices.InAttribute()] bool bForceShow);
        
        /// <summary>
        /// bShow is a bool, so it crosses as a VARIANT_BOOL like the other flags in these classes.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void CCPROJECTLib.IPropertiesWindow.Show(bool bShow);
        
        /// <summary>
        /// nType is a bare int rather than one of the enums below, so nothing at compile time
        /// limits which value is sent.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void CCPROJECTLib.IPropertiesWindow.Refresh([System.Runtime.InteropServices.InAttribute()] int nType);
    }
    
    /// <summary>
    /// The Guid gives the enum its type-library identity. Values cross the boundary as plain
    /// integers, so each member must keep its number.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("07752D16-D9F8-42BE-80BA-270658AF5699")]
    public enum PropertyModeType {
        
        /// <summary>
        /// Zero is the default value of any field of this enum type, so an unset value reads as
        /// ccPropertyType_None.
        /// </summary>
        ccPropertyType_None = 0,
        
        ccPropertyType_Format = 1,
        
        ccPropertyType_Data = 2,
        
        ccPropertyType_Event = 3,
        
        ccPropertyType_Macro = 4,
    }
    
    /// <summary>
    /// Numbering starts at 1, so default(PropertyObject) is 0 and matches no member. Check for it
    /// before passing an unset value across.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("77A79612-13AB-4098-9955-A0FB6C70F0EA")]
    public enum PropertyObject {
        
        ccPropertyObject_Object = 1,
        
        ccPropertyObject_HTML = 2,
        
        ccPropertyObject_Text = 3,
        
        ccPropertyObject_Event = 4,
        
        ccPropertyObject_Action = 5,
        
        ccPropertyObject_File = 6,
    }
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("3945D125-4255-4EC8-8373-90F6F74262AC")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public partial class RecentDocumentListClass : CCPROJECTLib.IRecentDocumentList, BraraDor.RecentDocumentList {
        
        /// <summary>
        /// Unlike the other three classes, this one names no event source. sKey crosses as a BSTR,
        /// and the members below take a value or an index without any managed-side checks.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Initialize([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sKey);
        
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sValue);
        
        /// <summary>
        /// nIndex is a plain int; whether an index is in range is decided by the COM object, and a
        /// failing HRESULT is thrown as an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Remove([System.Runtime.InteropServices.InAttribute()] int nIndex);
        
        /// <summary>
        /// Imported as a method because it is the getter of an indexed COM property, which C# can
        /// express only as a get_ method that takes the index as a parameter. The BSTR result
        /// becomes a managed string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_CompactedItem([System.Runtime.InteropServices.InAttribute()] int nIndex);
    }
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("518C12F4-08A3-415F-9BBB-061180109BFB")]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("BraraDor._IStatusBarEvents\0\0")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public partial class StatusBarClass : CCPROJECTLib.IStatusBar, BraraDor.StatusBar, BraraDor._IStatusBarEvents_Event {
        
        /// <summary>
        /// An explicit member of CCPROJECTLib.IStatusBar, so callers need that interface. nIndex is
        /// a plain int, and varData is a VARIANT, so a string, a number or null, sent as an empty
        /// VARIANT, can be passed.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void CCPROJECTLib.IStatusBar.SetData([System.Runtime.InteropServices.InAttribute()] int nIndex, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object varData);
    }
    
    /// <summary>
    /// Like the other enums, its values cross as integers. They run from 0 to 3 and must keep those
    /// numbers.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("43AE5726-B227-4577-AB11-F6E7F4F884A1")]
    public enum UndoBufferChangeType {
        
        /// <summary>
        /// Being 0, this member is also the default value of the enum.
        /// </summary>
        ccUndoBufferChangeType_Add = 0,
        
        ccUndoBufferChangeType_Remove = 1,
        
        ccUndoBufferChangeType_Purged = 2,
        
        ccUndoBufferChangeType_Context = 3,
    }
}
