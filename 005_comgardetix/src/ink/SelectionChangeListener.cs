/*
 * Lets managed subclasses receive added, removed and changed selection notifications from the
 * native engine. The constructor wraps three private callbacks in cdecl delegates and stores their
 * function pointers in a struct. It copies that struct into unmanaged memory and registers the
 * block under interface number 3120. Each callback wraps the native selection reference in an
 * EngineObject, hands it to an overridable virtual method, and disposes it afterwards.
 */
namespace com.gardetix.ink
{
  using System;
  using System.Runtime.InteropServices;

  using com.gardetix.engine;

  using com.gardetix.impl.engine;

  /**
   * @cond INTERNAL
   */

  public class SelectionChangeListener : UserObject
  {
    /// <summary>
    /// ChangedCallback forwards flags to Changed without inspecting them; these public constants
    /// are left for subclasses to compare against.
    /// </summary>
    public const int CF_DATA_CHANGED = 1;
    public const int CF_TRANSFORM_APPLIED = 2;

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private unsafe delegate void AddedD(void* engine, void* target, void* selection);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private unsafe delegate void RemovedD(void* engine, void* target, void* selection);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private unsafe delegate void ChangedD(void* engine, void* target, void* selection, int flags);

    /// <summary>
    /// Field order fixes the layout copied to native memory, so reordering the fields changes which
    /// callback each slot points to.
    /// </summary>
    struct InterfaceFunctions
    {
      public IntPtr added;
      public IntPtr removed;
      public IntPtr changed;
    }

    /// <summary>
    /// Holding the delegates in fields keeps them from being collected while the listener lives,
    /// which the function pointers made from them require.
    /// </summary>
    private AddedD addedCallback;
    private RemovedD removedCallback;
    private ChangedD changedCallback;
    private InterfaceFunctions interfaceFunctions;

    private IntPtr ptr;

    public unsafe SelectionChangeListener(Engine engine) : base(engine)
    {
      addedCallback = new AddedD(AddedCallback);
      removedCallback = new RemovedD(RemovedCallback);
      changedCallback = new ChangedD(ChangedCallback);

      interfaceFunctions.added = Marshal.GetFunctionPointerForDelegate(addedCallback);
      interfaceFunctions.removed = Marshal.GetFunctionPointerForDelegate(removedCallback);
      interfaceFunctions.changed = Marshal.GetFunctionPointerForDelegate(changedCallback);

      // The block is freshly allocated, so StructureToPtr is given false and frees nothing old.
      ptr = Marshal.AllocHGlobal(Marshal.SizeOf(interfaceFunctions));
      Marshal.StructureToPtr(interfaceFunctions, ptr, false);

      IUserObjectInvoker.RegisterInterface(this, 3120, ptr);
    }

    /// <summary>
    /// Frees the function table registered in the constructor once the listener is finalized.
    /// </summary>
    ~SelectionChangeListener()
    {
      Marshal.FreeHGlobal(ptr);
    }

    protected virtual void Added(ISelection selection) { }
    protected virtual void Removed(ISelection selection) { }
    protected virtual void Changed(ISelection selection, int flags) { }

    private unsafe void AddedCallback(void* engineReference, void* targetReference, void* selectionReference)
    {
      // Uses the listener's own Engine, not engineReference. The cast throws InvalidCastException
      // if the created object is not an ISelection, and overrides must not keep it, since it is
      // disposed on return.
      EngineObject selection = EngineObjectFactory.Create(Engine, selectionReference);
      Added((ISelection)selection);
      selection.Dispose();
    }

    private unsafe void RemovedCallback(void* engineReference, void* targetReference, void* selectionReference)
    {
      EngineObject selection = EngineObjectFactory.Create(Engine, selectionReference);
      Removed((ISelection)selection);
      selection.Dispose();
    }

    private unsafe void ChangedCallback(void* engineReference, void* targetReference, void* selectionReference, int flags)
    {
      EngineObject selection = EngineObjectFactory.Create(Engine, selectionReference);
      Changed((ISelection)selection, flags);
      selection.Dispose();
    }
  }

  /**
   * INTERNAL
   */
}
