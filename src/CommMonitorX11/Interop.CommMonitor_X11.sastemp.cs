/*
 * Connects .NET event handlers to a COM object's connection point. The constructor keeps the
 * object's IConnectionPointContainer, and an add_ call made while no connection point is held runs
 * Init to look one up by interface id and start a list of sink helpers. Each add_ advises a new
 * helper and stores its cookie and delegate. Each remove_ unadvises the first helper with an equal
 * delegate, and once the last helper is gone it releases the connection point so the next add_
 * starts over.
 */
namespace CommMonitorX11
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    internal sealed partial class ICommMonitorXEvents_EventProvider : ICommMonitorXEvents_Event, IDisposable
    {
        /// <summary>
        /// Set once by the constructor. Init queries it each time the connection point has been
        /// dropped.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer = null;

        /// <summary>
        /// Holds one helper per subscribed handler. It is null until Init runs and null again after
        /// the last handler is removed.
        /// </summary>
        private ArrayList m_aEventSinkHelpers = null;

        /// <summary>
        /// Null means not yet connected or fully disconnected, and the add_ methods test it to
        /// decide whether to call Init.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint = null;

        private void Init()
        {
            IConnectionPoint pCP = null;
            // Identifies the outgoing event interface whose connection point is requested.
            Guid riid = new Guid(new byte[] { 0xca, 0xaf, 0x5e, 0x41, 0xdf, 0x72, 0x8f, 0x41, 0xb7, 0xa3, 0x17, 0x9e, 0x45, 0xbf, 0x97, 0x8a });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out pCP);
            this.m_ConnectionPoint = pCP;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        public void add_OnMonitor(ICommMonitorXEvents_OnMonitorEventHandler value)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                ICommMonitorXEvents_SinkHelper item = new ICommMonitorXEvents_SinkHelper();
                int pdwCookie = 0;
                // Each handler gets its own sink and cookie, so adding the same delegate twice
                // makes two separate subscriptions.
                this.m_ConnectionPoint.Advise(item, out pdwCookie);
                // Kept so that remove_ can pass it to Unadvise.
                item.m_dwCookie = pdwCookie;
                item.m_OnMonitorDelegate = value;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        public void remove_OnMonitor(ICommMonitorXEvents_OnMonitorEventHandler value)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            ICommMonitorXEvents_SinkHelper helper = (ICommMonitorXEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            // Only the first matching helper is removed. Helpers created for OnHex
                            // have a null OnMonitor delegate and are skipped.
                            if ((helper.m_OnMonitorDelegate != null) && helper.m_OnMonitorDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // count is the size before removal, so with 2 helpers, removing
                                // one leaves 1 and the connection stays open.
                                if (count > 1)
                                {
                                    break;
                                }
                                // The last helper is gone, so the COM connection point is released
                                // and both fields are cleared so the next add_ calls Init again.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index++;
                        }
                        while (index < count);
                    }
                }
            }
        }

        /// <summary>
        /// Helpers for both events share one list and one connection point.
        /// </summary>
        public void add_OnHex(ICommMonitorXEvents_OnHexEventHandler value)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                ICommMonitorXEvents_SinkHelper item = new ICommMonitorXEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(item, out pdwCookie);
                item.m_dwCookie = pdwCookie;
                item.m_OnHexDelegate = value;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        public void remove_OnHex(ICommMonitorXEvents_OnHexEventHandler value)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            ICommMonitorXEvents_SinkHelper helper = (ICommMonitorXEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            // Matches on the OnHex delegate, but the count also includes OnMonitor
                            // helpers when deciding whether to disconnect.
                            if ((helper.m_OnHexDelegate != null) && helper.m_OnHexDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count > 1)
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index++;
                        }
                        while (index < count);
                    }
                }
            }
        }

        public ICommMonitorXEvents_EventProvider(object RCWContainer)
        {
            // The cast throws InvalidCastException if the object lacks IConnectionPointContainer.
            this.m_ConnectionPointContainer = (IConnectionPointContainer)RCWContainer;
        }

        public void Dispose()
        {
            // Runs the finalization logic directly, then stops the GC from running it a second
            // time.
            this.Finalize();
            GC.SuppressFinalize(this);
        }
    }
}
