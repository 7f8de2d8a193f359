using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using com.gardetix.impl.ink;
using com.gardetix.impl.engine;
using com.gardetix.impl.geometry;

using com.gardetix.engine;
using com.gardetix.geometry;

namespace com.gardetix.ink
{
	/// <summary>
    /// 
    /// <para>
    /// Utility class used to register and notify customizable ink update events.
    /// </para>
    /// <para>
    /// Subclasses override Added, Removed and OnUpdate to monitor ink updates. This could be used
    /// for logging, to update ui or for any other mean.
    /// </para>
    /// </summary>
	public class InkUpdateListener : UserObject
    {
		/// <summary>
		/// The delegates are kept in fields so the GC does not collect them while native code still
		/// holds their function pointers.
		/// </summary>
		public unsafe InkUpdateListener(Engine engine) : base(engine)
        {
            addedCallback     = new AddedD(AddedCallback);
            removedCallback   = new RemovedD(RemovedCallback);
            onUpdateCallback  = new OnUpdateD(OnUpdateCallback);
            // The struct field order must match the native interface: added, removed, then
            // changed.
            interfaceFunctions.added   = Marshal.GetFunctionPointerForDelegate(addedCallback);
            interfaceFunctions.removed = Marshal.GetFunctionPointerForDelegate(removedCallback);
            interfaceFunctions.changed = Marshal.GetFunctionPointerForDelegate(onUpdateCallback);
            // The table lives in unmanaged memory so its address stays fixed for the native
            // registration. The finalizer frees it.
            this.ptr = Marshal.AllocHGlobal(Marshal.SizeOf(interfaceFunctions));
            Marshal.StructureToPtr(interfaceFunctions, this.ptr, false);
            // Interface id 3132 registers this object as the ink update listener. It must run
            // after the table has been written.
            IUserObjectInvoker.RegisterInterface(this, 3132, this.ptr);
        }

        /// <summary>
        ///
        /// <para>
        /// Description of notified tag updated.
        /// </para>
        ///
        /// @since   : API 8.0s
        /// @status  : final
        /// @category: utility
        ///
        /// </summary>
        public sealed class TagInfo {
            /// <summary>
            /// 
            /// <para>
            /// The tag id.
            /// </para>
            /// 
            /// @since   : API 8.0
            /// @status  : final
            /// @category: utility
            /// 
            /// </summary>
            private long tagId;
            /// <summary>
            /// 
            /// <para>
            /// The action performed on this tag.
            /// </para>
            /// 
            /// @since   : API 8.0
            /// @status  : final
            /// @category: utility
            /// 
            /// </summary>
            private int action;
            /// <summary>
            /// 
            /// <para>
            /// The flags with this tag.
            /// The value is a bitmask of 
            /// <em>ink.InkUpdateListener.CF_DATA_CHANGED</em>,
            /// <em>InkUpdateListener.CF_TRANSFORM_APPLIED</em>
            /// </para>
            /// 
            /// @since   : API 8.0
            /// @status  : final
            /// @category: utility
            /// 
            /// </summary>
            private int flags;

            /// <summary>
            /// Built only from native tag info during OnUpdateCallback, so user code cannot create
            /// TagInfo instances.
            /// </summary>
            internal TagInfo(long tagId, int action, int flags) {
                this.tagId  = tagId;
                this.action = action;
                this.flags  = flags;
            }

            /// <summary>
            /// 
            /// <para>
            /// The Tag ID.
            /// </para>
            ///
            /// @since   : API 8.0
            /// @status  : final
            /// @category: dummy
            ///
            /// </summary>
            public long TagId {
                get {
                    return tagId;
                }
            }

            /// <summary>
            /// 
            /// <para>
            /// The action performed on this tag ( ADDED, UPDATED, DELETED )
            /// </para>
            ///
            /// @since   : API 8.0
            /// @status  : final
            /// @category: dummy
            ///
            /// </summary>
            public int Action {
                get {
                    return action;
                }
            }

            /// <summary>
            /// 
            /// <para>
            /// The flags with this tag.
            /// The value is a bitmask of 
            /// <em>ink.InkUpdateListener.CF_DATA_CHANGED</em>,
            /// <em>InkUpdateListener.CF_TRANSFORM_APPLIED</em>
            /// </para>
            ///
            /// @since   : API 8.0
            /// @status  : final
            /// @category: dummy
            ///
            /// </summary>
            public int Flags {
                get {
                    return flags;
                }
            }
        }

        /// <summary>
        /// Frees the function table only when this object is finalized. The registration must not
        /// outlive it, or native code would read freed memory.
        /// </summary>
        ~InkUpdateListener()
        {
            Marshal.FreeHGlobal(ptr);
        }

        /// <summary>
        /// Cdecl must match how the native engine calls these functions. A mismatch corrupts the
        /// stack.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void AddedD(void* engine, void* target, void* ink);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void RemovedD(void* engine, void* target, void* ink);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void OnUpdateD(void* engine, void* target, void* ink, voExtent* extent, voInkUpdateTagInfo* tagInfos, int tagInfoCount);

        /// <summary>
        /// Sequential layout keeps the three pointers in declared order for StructureToPtr.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct InterfaceFunctions {
            public System.IntPtr added;
            public System.IntPtr removed;
            public System.IntPtr changed;
        }

        /// <summary>
        /// The Ink wrapper exists only for the duration of the callback and is disposed right
        /// after. Overrides must Acquire it if they keep it.
        /// </summary>
        private unsafe void AddedCallback(void* engineReference, void* targetReference, void* inkReference)
        {
            Ink ink = new Ink(this.Engine, inkReference);
            Added(ink);
            ink.Dispose();
        }

        private unsafe void RemovedCallback(void* engineReference, void* targetReference, void* inkReference)
        {
            Ink ink = new Ink(this.Engine, inkReference);
            Removed(ink);
            ink.Dispose();
        }

        private unsafe void OnUpdateCallback(void* engineReference, void* targetReference, void* inkReference, voExtent* extent_, voInkUpdateTagInfo* tagInfos_, int tagInfoCount)
        {
            // The ink is disposed after OnUpdate returns, so overrides must not keep the reference
            // without acquiring it.
            Ink ink = new Ink(this.Engine, inkReference);
            // The extent is dereferenced without a null check, so native code must always pass a
            // valid pointer.
            Extent extent = (*extent_).ToExtent();
            // A tagInfoCount of 0 gives an empty array rather than null. The native array is
            // copied so handlers never see native memory.
            TagInfo[] tags = new TagInfo[tagInfoCount];
            for (int i = 0; i < tagInfoCount; ++i) {
                tags[i] = new TagInfo(tagInfos_[i].tagId, tagInfos_[i].action, tagInfos_[i].flags);
            }
            OnUpdate(ink, extent, tags);
            ink.Dispose();
        }

		/// <summary>
        /// 
        /// <para>
        /// Notify clients that Ink has been added
        /// </para>
        /// <para>
        /// Client code should override this method to do some action whenever
        /// a given Ink is added/attached
        /// </para>
        /// 
        /// @since   : API 7.2
        /// @status  : final
        /// @category: utility
        /// 
        /// </summary>
        protected virtual void Added(Ink ink) {}

		/// <summary>
        /// 
        /// <para>
        /// Notify clients that Ink has been removed
        /// </para>
        /// <para>
        /// Client code should override this method to do some action whenever
        /// a given Ink is removed/detached
        /// </para>
        /// 
        /// @since   : API 7.2
        /// @status  : final
        /// @category: utility
        /// 
        /// </summary>
        protected virtual void Removed(Ink ink) {}

		/// <summary>
        /// 
        /// <para>
        /// Notify clients that Ink has been updated
        /// </para>
        /// <para>
        /// Client code should override this method to do some action whenever a given Ink is updated.
        /// <br/>
        /// When there are several updates to notify, they are combined so that this method is invoked
        /// with a list of TagInfo. This improves performances by avoiding double refreshes when a set
        /// of strokes is updated many times before updates are notified.
        /// </para>
        /// <para>
        /// When a new update is notified, tags in the tagInfos array are READ_ONLY.
        /// </para>
        /// 
        /// @since   : API 7.2
        /// @status  : final
        /// @category: utility
        /// 
        /// </summary>
        protected virtual void OnUpdate(Ink ink, Extent extent, TagInfo[] tagInfos) {}

        // ----- CONTANTS

        /// <summary>
        /// 
        /// <para>
        /// The number of TagInfo for this entry has been furtly changed since the
        /// last update notification, In that case, a receiver should recompute every
        /// information depending on this entry.
        /// </para>
        /// 
        /// @since   : API 8.0
        /// @status  : final
        /// @category: utility
        /// 
        /// </summary>
        public const int TAG_ADDED     = 0;

        /// <summary>
        /// 
        /// <para>
        /// Tag information has been changed since the last update notification, 
        /// In that case, a receiver should recompute every
        /// information depending on this entry.
        /// </para>
        /// 
        /// @since   : API 8.0
        /// @status  : final
        /// @category: utility
        /// 
        /// </summary>
        public const int TAG_UPDATED   = 1;

        /// <summary>
        /// 
        /// <para>
        /// An entry has been removed.
        /// </para>
        /// 
        /// @since   : API 8.0
        /// @status  : final
        /// @category: utility
        /// 
        /// </summary>
        public const int TAG_DELETED   = 2;

        /// <summary>
        /// 
        /// <para>
        /// Ink data ( segments ) has been changed since the last update notification
        /// </para>
        /// 
        /// @since   : API 8.0
        /// @status  : final
        /// @category: utility
        /// 
        /// </summary>
        public const int CF_DATA_CHANGED      = (1 << 0);

        /// <summary>
        /// 
        /// <para>
        /// Ink transform ( matrix or 3D ) has been changed since last update notification
        /// </para>
        /// 
        /// @since   : API 8.0
        /// @status  : final
        /// @category: utility
        /// 
        /// </summary>
        public const int CF_TRANSFORM_APPLIED = (1 << 1);
        

        // ----- IMPLEMENTATION

        private AddedD addedCallback;
        
        private RemovedD removedCallback;
        
        private OnUpdateD onUpdateCallback;

        private InterfaceFunctions interfaceFunctions;

        private IntPtr ptr;
    }
}
