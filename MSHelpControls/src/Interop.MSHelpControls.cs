/*
 * Declares the managed view of two COM help controls, an index list and a table-of-contents tree:
 * enums for their settings, the interfaces and classes whose calls go to the native objects, and
 * the event interfaces with matching delegates. Each sink helper class implements one event
 * interface. When the control raises an event on it, the sink passes the arguments to a delegate
 * field if one is set, and drops the event if not. Nothing here subscribes a sink to a control.
 * Code outside these classes must create a sink, assign its delegates and connect it.
 */
namespace MSHelpControls
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterface None gives COM no class interface for this type, so the control reaches it
    /// only through IHxIndexViewEvents.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    internal sealed class IHxIndexViewEvents_SinkHelper : IHxIndexViewEvents
    {
        /// <summary>
        /// These public delegate fields are set by outside code. While a field is null, the event
        /// it would carry is silently ignored.
        /// </summary>
        public IHxIndexViewEvents_ItemSelectEventHandler m_ItemSelectDelegate;
        public IHxIndexViewEvents_ItemClickEventHandler m_ItemClickDelegate;
        /// <summary>
        /// m_dwCookie starts at zero, and no code here reads it or sets it again.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// The null check turns an event with no handler into a no-op instead of a
        /// NullReferenceException inside a COM callback.
        /// </summary>
        public void ItemSelect(int iItem)
        {
            if (m_ItemSelectDelegate != null)
            {
                m_ItemSelectDelegate(iItem);
                return;
            }
        }

        public void ItemClick(int iItem)
        {
            if (m_ItemClickDelegate != null)
            {
                m_ItemClickDelegate(iItem);
                return;
            }
        }

        /// <summary>
        /// The constructor is internal, so only this assembly can create sinks. They start with no
        /// handlers, so nothing is forwarded until a delegate is assigned.
        /// </summary>
        internal IHxIndexViewEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_ItemSelectDelegate = null;
            this.m_ItemClickDelegate = null;
        }
    }

    /// <summary>
    /// Follows the same forwarding pattern as the index sink, for the tree control's node events.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    internal sealed class IHxTreeViewEvents_SinkHelper : IHxTreeViewEvents
    {
        public IHxTreeViewEvents_NodeRightClickEventHandler m_NodeRightClickDelegate;
        public IHxTreeViewEvents_NodeClickEventHandler m_NodeClickDelegate;
        public int m_dwCookie;

        /// <summary>
        /// Passes the node handle and both coordinates on unchanged. Only the delegate gives them
        /// meaning.
        /// </summary>
        public void NodeRightClick(int hNode, int x, int y)
        {
            if (m_NodeRightClickDelegate != null)
            {
                m_NodeRightClickDelegate(hNode, x, y);
                return;
            }
        }

        public void NodeClick(int hNode)
        {
            if (m_NodeClickDelegate != null)
            {
                m_NodeClickDelegate(hNode);
                return;
            }
        }

        internal IHxTreeViewEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_NodeRightClickDelegate = null;
            this.m_NodeClickDelegate = null;
        }
    }

    /// <summary>
    /// The integer values of these enums are what cross the COM boundary, so changing one breaks
    /// agreement with the native control.
    /// </summary>
    [Guid("314111BF-A502-11D2-BBCA-00C04F8EC294")]
    public enum HxAppearanceConstant
    {
        HxAppearance_Flat = 0,
        HxAppearance_3D = 1,
    }

    [Guid("314111BE-A502-11D2-BBCA-00C04F8EC294")]
    public enum HxBorderStyle
    {
        HxBorderStyle_None = 0,
        HxBorderStyle_FixedSingle = 1,
    }

    [Guid("31411231-A502-11D2-BBCA-00C04F8EC294")]
    public enum HxFontSourceConstant
    {
        HxFontCollection = 0,
        HxFontExternal = 1,
    }

    [ComImport, Guid("314111C6-A502-11D2-BBCA-00C04F8EC294"), ComSourceInterfaces("MSHelpControls.IHxIndexViewEvents\x0\x0"), ClassInterface(ClassInterfaceType.None), TypeLibType(0x2)]
    public partial class HxIndexCtrlClass : IHxIndexView, HxIndexCtrl, IHxIndexViewEvents_Event
    {
        /// <summary>
        /// The extern InternalCall bodies have no managed code. The runtime routes each call to the
        /// COM object, which is identified by its DispId.
        /// </summary>
        [DispId(0x4002), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SelectItem([In] int iItem);
        [DispId(0x4003), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ClickItem([In] int iItem);
        /// <summary>
        /// -550 is the standard OLE dispatch id for Refresh.
        /// </summary>
        [DispId(-550), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Refresh();
        /// <summary>
        /// SpecialName and the let_ prefix make this the setter of a by-reference Font property.
        /// -512 is the standard OLE Font dispatch id.
        /// </summary>
        [DispId(-512), TypeLibFunc(0xc), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void let_Font([In, MarshalAs(UnmanagedType.Interface)] stdole.StdFont ppFont);
    }

    [Guid("314111C2-A502-11D2-BBCA-00C04F8EC294")]
    public enum HxMousePointerConstant
    {
        HxMousePointer_Default = 0,
        HxMousePointer_Arrow = 1,
        HxMousePointer_Cross = 2,
        HxMousePointer_IBeam = 3,
        HxMousePointer_Icon = 4,
        HxMousePointer_Size = 5,
        HxMousePointer_SizeNESW = 6,
        HxMousePointer_SizeNS = 7,
        HxMousePointer_SizeNWSE = 8,
        HxMousePointer_SizeEW = 9,
        HxMousePointer_UpArrow = 10,
        HxMousePointer_Hourglass = 11,
        HxMousePointer_NoDrop = 12,
        HxMousePointer_ArrowHourglass = 13,
        HxMousePointer_ArrowQuestion = 14,
        HxMousePointer_SizeAll = 15,
        /// <summary>
        /// Custom jumps to 99, so values 16 through 98 have no name here.
        /// </summary>
        HxMousePointer_Custom = 99,
    }

    [ComImport, Guid("314111B8-A502-11D2-BBCA-00C04F8EC294"), ComSourceInterfaces("MSHelpControls.IHxTreeViewEvents\x0\x0"), TypeLibType(0x2), ClassInterface(ClassInterfaceType.None)]
    public partial class HxTocCtrlClass : IHxTreeView, HxTocCtrl, IHxTreeViewEvents_Event
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-550)]
        public virtual extern void Refresh();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(-512), TypeLibFunc(0xc)]
        public virtual extern void let_Font([In, MarshalAs(UnmanagedType.Interface)] stdole.StdFont ppFont);
        /// <summary>
        /// The URL is marshaled as a BSTR. A null string goes to COM as a null BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1005)]
        public virtual extern void Synchronize([In, MarshalAs(UnmanagedType.BStr)] string bstrURL);
    }

    [Guid("314111C0-A502-11D2-BBCA-00C04F8EC294")]
    public enum HxTreeLineStyleConstant
    {
        HxTreeLineStyle_TreeLines = 0,
        HxTreeLineStyle_RootLines = 1,
    }

    [Guid("314111C1-A502-11D2-BBCA-00C04F8EC294")]
    public enum HxTreeStyleConstant
    {
        /// <summary>
        /// The names follow an additive pattern: 4 adds tree lines, 2 adds plus/minus and 1 adds a
        /// picture. For example, 7 = 4 + 2 + 1 names all three.
        /// </summary>
        HxTreeStyle_TextOnly = 0,
        HxTreeStyle_PictureText = 1,
        HxTreeStyle_PlusMinusText = 2,
        HxTreeStyle_PlusPictureText = 3,
        HxTreeStyle_TreelinesText = 4,
        HxTreeStyle_TreelinesPictureText = 5,
        HxTreeStyle_TreelinesPlusMinusText = 6,
        HxTreeStyle_TreelinesPlusMinusPictureText = 7,
    }

    /// <summary>
    /// The methods and DispIds here repeat those on HxIndexCtrlClass. The two must stay identical
    /// or calls through either type will disagree.
    /// </summary>
    [ComImport, TypeLibType(0x10c0), Guid("314111C4-A502-11D2-BBCA-00C04F8EC294")]
    public interface IHxIndexView
    {
        [DispId(0x4002), MethodImpl(MethodImplOptions.InternalCall)]
        void SelectItem([In] int iItem);
        [DispId(0x4003), MethodImpl(MethodImplOptions.InternalCall)]
        void ClickItem([In] int iItem);
        [DispId(-550), MethodImpl(MethodImplOptions.InternalCall)]
        void Refresh();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(-512), TypeLibFunc(0xc)]
        void let_Font([In, MarshalAs(UnmanagedType.Interface)] stdole.StdFont ppFont);
    }

    /// <summary>
    /// InterfaceType 2 marks this as a dispatch-only interface. The control calls it by DispId, so
    /// member order does not have to match the sink's.
    /// </summary>
    [ComImport, InterfaceType(2), Guid("314111DF-A502-11D2-BBCA-00C04F8EC294"), TypeLibType(0x1000)]
    public interface IHxIndexViewEvents
    {
        /// <summary>
        /// PreserveSig leaves the call's return value as it is, rather than turning a failure code
        /// into an exception.
        /// </summary>
        [DispId(0x2001), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ItemClick([In] int iItem);
        [DispId(0x2002), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ItemSelect([In] int iItem);
    }

    /// <summary>
    /// ComVisible false keeps this delegate out of COM. Its parameter list must match the event
    /// method it serves.
    /// </summary>
    [ComVisible(false)]
    public delegate void IHxIndexViewEvents_ItemClickEventHandler([In] int iItem);

    [ComVisible(false)]
    public delegate void IHxIndexViewEvents_ItemSelectEventHandler([In] int iItem);

    [ComImport, TypeLibType(0x10d0), Guid("314111B9-A502-11D2-BBCA-00C04F8EC294")]
    public interface IHxTreeView
    {
        [DispId(-550), MethodImpl(MethodImplOptions.InternalCall)]
        void Refresh();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(-512), TypeLibFunc(0xc)]
        void let_Font([In, MarshalAs(UnmanagedType.Interface)] stdole.StdFont ppFont);
        [DispId(0x1005), MethodImpl(MethodImplOptions.InternalCall)]
        void Synchronize([In, MarshalAs(UnmanagedType.BStr)] string bstrURL);
    }

    /// <summary>
    /// Also dispatch-only, so NodeClick and NodeRightClick are matched by DispId, not by their
    /// position.
    /// </summary>
    [ComImport, InterfaceType(2), Guid("314111BB-A502-11D2-BBCA-00C04F8EC294"), TypeLibType(0x1000)]
    public interface IHxTreeViewEvents
    {
        [DispId(0x2000), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void NodeClick(int hNode);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2003)]
        void NodeRightClick(int hNode, int x, int y);
    }

    [ComVisible(false)]
    public delegate void IHxTreeViewEvents_NodeClickEventHandler(int hNode);

    /// <summary>
    /// The x and y values are passed as raw integers. This code does not say which coordinate space
    /// they use.
    /// </summary>
    [ComVisible(false)]
    public delegate void IHxTreeViewEvents_NodeRightClickEventHandler(int hNode, int x, int y);
}
