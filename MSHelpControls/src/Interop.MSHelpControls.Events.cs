/*
 * Exposes two COM help controls, an index and a table of contents, to managed code, with their
 * events as ordinary .NET events. A caller creates a control through its coclass interface.
 * Attaching a handler goes through the event interface to the matching provider, which advises a
 * new sink helper on the control's connection point for that one handler. Each provider keeps its
 * sinks in a list, so detaching a handler or disposing the provider can unadvise with each sink's
 * cookie. Add, remove and Dispose lock on the provider, so they never interleave.
 */
namespace MSHelpControls
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// The coclass interfaces: what a caller names to create the index and contents controls.
    /// </summary>
    [ComImport, Guid("314111C4-A502-11D2-BBCA-00C04F8EC294"), CoClass(typeof(HxIndexCtrlClass))]
    public interface HxIndexCtrl : IHxIndexView, IHxIndexViewEvents_Event
    {
    }

    /// <summary>
    /// As for the index control, CoClass names the class that is created when a caller writes new
    /// HxTocCtrl().
    /// </summary>
    [ComImport, Guid("314111B9-A502-11D2-BBCA-00C04F8EC294"), CoClass(typeof(HxTocCtrlClass))]
    public interface HxTocCtrl : IHxTreeView, IHxTreeViewEvents_Event
    {
    }

    /// <summary>
    /// The managed events of each control; the event provider connects them to the control's
    /// connection point.
    /// </summary>
    [ComVisible(false), ComEventInterface(typeof(IHxIndexViewEvents), typeof(IHxIndexViewEvents_EventProvider))]
    public interface IHxIndexViewEvents_Event
    {
        event IHxIndexViewEvents_ItemClickEventHandler ItemClick;
        event IHxIndexViewEvents_ItemSelectEventHandler ItemSelect;
    }

    /// <summary>
    /// ComEventInterface pairs the COM source interface with the provider type that implements
    /// these events at run time.
    /// </summary>
    [ComVisible(false), ComEventInterface(typeof(IHxTreeViewEvents), typeof(IHxTreeViewEvents_EventProvider))]
    public interface IHxTreeViewEvents_Event
    {
        event IHxTreeViewEvents_NodeClickEventHandler NodeClick;
        event IHxTreeViewEvents_NodeRightClickEventHandler NodeRightClick;
    }

    public partial class HxIndexCtrlClass
    {
        public virtual extern event IHxIndexViewEvents_ItemClickEventHandler ItemClick;
        public virtual extern event IHxIndexViewEvents_ItemSelectEventHandler ItemSelect;
    }

    public partial class HxTocCtrlClass
    {
        public virtual extern event IHxTreeViewEvents_NodeClickEventHandler NodeClick;
        public virtual extern event IHxTreeViewEvents_NodeRightClickEventHandler NodeRightClick;
    }

    /// <summary>
    /// Adds a sink helper to the control's connection point for each handler attached, and removes
    /// it, with the cookie the sink keeps, when the handler is detached.
    /// </summary>
    internal sealed class IHxIndexViewEvents_EventProvider : IHxIndexViewEvents_Event, IDisposable
    {
        /// <summary>
        /// Found once in the constructor and shared by every sink this provider advises.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Holds one sink per attached handler, in attach order. The cookie lives on each sink, so
        /// this list is how a handler's connection is found again.
        /// </summary>
        private ArrayList m_aEventSinkHelpers = new ArrayList();

        public IHxIndexViewEvents_EventProvider(object pointContainer)
        {
            // The connection point is looked up by the GUID of the COM source interface, not of
            // the managed event interface.
            Guid iid = typeof(IHxIndexViewEvents).GUID;
            ((IConnectionPointContainer) pointContainer).FindConnectionPoint(ref iid, out m_ConnectionPoint);
        }

        private IHxIndexViewEvents_SinkHelper Advise()
        {
            IHxIndexViewEvents_SinkHelper sink = new IHxIndexViewEvents_SinkHelper();
            // The connection point writes the cookie straight into the sink's field, and
            // unadvising later needs that exact cookie.
            m_ConnectionPoint.Advise(sink, out sink.m_dwCookie);
            m_aEventSinkHelpers.Add(sink);
            return sink;
        }

        /// <summary>
        /// Detaches only the first sink, in attach order, that match accepts. A handler attached
        /// twice has two sinks and two cookies, so it needs two removals. If nothing matches,
        /// nothing happens.
        /// </summary>
        private void Unadvise(Predicate<IHxIndexViewEvents_SinkHelper> match)
        {
            foreach (IHxIndexViewEvents_SinkHelper sink in m_aEventSinkHelpers)
            {
                if (!match(sink)) continue;
                // Returning right after Remove stops the loop before its enumerator steps over the
                // changed list.
                m_aEventSinkHelpers.Remove(sink);
                m_ConnectionPoint.Unadvise(sink.m_dwCookie);
                return;
            }
        }

        public event IHxIndexViewEvents_ItemClickEventHandler ItemClick
        {
            // Every add makes a new sink and connection, even for a handler that is already
            // attached.
            add { lock (this) Advise().m_ItemClickDelegate = value; }
            // Matches by delegate equality, so a separately built delegate for the same method and
            // target still detaches the handler.
            remove { lock (this) Unadvise(s => s.m_ItemClickDelegate == value); }
        }

        public event IHxIndexViewEvents_ItemSelectEventHandler ItemSelect
        {
            add { lock (this) Advise().m_ItemSelectDelegate = value; }
            remove { lock (this) Unadvise(s => s.m_ItemSelectDelegate == value); }
        }

        public void Dispose()
        {
            lock (this)
            {
                // Unadvises each remaining sink with its own cookie. Clearing the list afterwards
                // leaves a second Dispose nothing to undo.
                foreach (IHxIndexViewEvents_SinkHelper sink in m_aEventSinkHelpers)
                    m_ConnectionPoint.Unadvise(sink.m_dwCookie);
                m_aEventSinkHelpers.Clear();
            }
        }
    }

    internal sealed class IHxTreeViewEvents_EventProvider : IHxTreeViewEvents_Event, IDisposable
    {
        private IConnectionPoint m_ConnectionPoint;
        private ArrayList m_aEventSinkHelpers = new ArrayList();

        public IHxTreeViewEvents_EventProvider(object pointContainer)
        {
            Guid iid = typeof(IHxTreeViewEvents).GUID;
            ((IConnectionPointContainer) pointContainer).FindConnectionPoint(ref iid, out m_ConnectionPoint);
        }

        private IHxTreeViewEvents_SinkHelper Advise()
        {
            IHxTreeViewEvents_SinkHelper sink = new IHxTreeViewEvents_SinkHelper();
            m_ConnectionPoint.Advise(sink, out sink.m_dwCookie);
            m_aEventSinkHelpers.Add(sink);
            return sink;
        }

        private void Unadvise(Predicate<IHxTreeViewEvents_SinkHelper> match)
        {
            foreach (IHxTreeViewEvents_SinkHelper sink in m_aEventSinkHelpers)
            {
                if (!match(sink)) continue;
                m_aEventSinkHelpers.Remove(sink);
                m_ConnectionPoint.Unadvise(sink.m_dwCookie);
                return;
            }
        }

        public event IHxTreeViewEvents_NodeClickEventHandler NodeClick
        {
            // As with ItemClick, each attach adds one sink, and each removal unadvises the first
            // sink holding an equal delegate.
            add { lock (this) Advise().m_NodeClickDelegate = value; }
            remove { lock (this) Unadvise(s => s.m_NodeClickDelegate == value); }
        }

        public event IHxTreeViewEvents_NodeRightClickEventHandler NodeRightClick
        {
            add { lock (this) Advise().m_NodeRightClickDelegate = value; }
            remove { lock (this) Unadvise(s => s.m_NodeRightClickDelegate == value); }
        }

        public void Dispose()
        {
            lock (this)
            {
                foreach (IHxTreeViewEvents_SinkHelper sink in m_aEventSinkHelpers)
                    m_ConnectionPoint.Unadvise(sink.m_dwCookie);
                m_aEventSinkHelpers.Clear();
            }
        }
    }
}
