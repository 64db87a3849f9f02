using UnityEngine;
using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;
using AOT;

/// <summary>
/// Bladepad
/// </summary>
public class Bladepad
{
    private IntPtr internalBladepad;
    private Dictionary<CBPBladepadEvent, List<CBPBladepadEventHandler>> eventsDictionary;

    /// <summary>
    /// Created once when the class is first used. On platforms other than iPhone the handle is
    /// IntPtr.Zero, and every wrapper below skips the native call.
    /// </summary>
    private static Bladepad sharedInstance = new Bladepad(BladepadInstance());

    private delegate void CBPBladepadCallback(CBPBladepadEvent e);

    /// <summary>
    /// The values cross into native code as 32-bit ints, so 0 and 1 must stay equal to the event
    /// codes the plugin uses.
    /// </summary>
    private enum CBPBladepadEvent : int
    {
        ControlsStateChanged = 0,
        StatusChanged = 1,
    }

    /// <value><c>instance</c> is the shared instance of Bladepad.</value>
    public static Bladepad instance
    {
        get { return sharedInstance; }
    }

    /// <value><c>status</c> is the current controller's status.</value>
    public CBPBladepadStatus status
    {
        get { return BladepadGetStatus(internalBladepad); }
    }

    /// <value><c>ControlsStateChanged</c> is the controll's state callback.</value>
    public event CBPBladepadEventHandler ControlsStateChanged
    {
        // Handlers go into a plain list, so adding the same handler twice makes it run twice per
        // event, and each remove takes out one copy.
        add { eventsDictionary[CBPBladepadEvent.ControlsStateChanged].Add(value); }
        remove { eventsDictionary[CBPBladepadEvent.ControlsStateChanged].Remove(value); }
    }

    /// <value><c>StatusChanged</c> is the controller status' callback.</value>
    public event CBPBladepadEventHandler StatusChanged
    {
        add { eventsDictionary[CBPBladepadEvent.StatusChanged].Add(value); }
        remove { eventsDictionary[CBPBladepadEvent.StatusChanged].Remove(value); }
    }

    /// <summary>
    /// 
    /// Bladepad constructor. Initialize attributes & register callbacks.
    /// 
    /// </summary>
    /// <param name="pBladepad">P bladepad.</param>
    private Bladepad(IntPtr pBladepad)
    {
        // Both lists are created before the native callbacks are registered, so an event arriving
        // right after registration always finds its key in the dictionary.
        eventsDictionary = new Dictionary<CBPBladepadEvent, List<CBPBladepadEventHandler>> ();
        eventsDictionary.Add (CBPBladepadEvent.ControlsStateChanged, new List<CBPBladepadEventHandler> ());
        eventsDictionary.Add (CBPBladepadEvent.StatusChanged, new List<CBPBladepadEventHandler> ());

        internalBladepad = pBladepad;

        BladepadAddCallback (EventRaised, CBPBladepadEvent.ControlsStateChanged);
        BladepadAddCallback (EventRaised, CBPBladepadEvent.StatusChanged);
    }

    /// <summary>
    /// 
    /// Event that calls all handlers subscriber to the current event
    /// 
    /// </summary>
    /// <param name="e">E.</param>
    [MonoPInvokeCallback(typeof(CBPBladepadCallback))]
    private static void EventRaised(CBPBladepadEvent e)
    { 
        // Under Mono AOT a native callback must be a static method marked MonoPInvokeCallback, so
        // this method finds the handler lists through sharedInstance. The loop runs over a copy, so
        // a handler that subscribes or unsubscribes while it runs changes only the next event.
        foreach (CBPBladepadEventHandler handler in sharedInstance.eventsDictionary[e].ToArray()) {
            handler ();
        }
    }

    /// <summary>
    /// 
    /// Bladepad destructor. Unregister callbacks.
    /// 
    /// </summary>
    ~Bladepad()
    {
        // Removal passes the same static method that was registered, so the plugin can match it
        // against the earlier add.
        BladepadRemoveCallback (EventRaised, CBPBladepadEvent.ControlsStateChanged);
        BladepadRemoveCallback (EventRaised, CBPBladepadEvent.StatusChanged);
    }

    /// <summary>
    /// 
    /// Connect the specified mask.
    /// 
    /// </summary>
    /// <param name="mask">Mask.</param>
    public void connect(CBPBladepadConnectionMask mask)
    {
        BladepadConnect(internalBladepad, mask);
    }

    /// <summary>
    /// 
    /// Updates the controls.
    /// 
    /// </summary>
    /// <param name="controlState">Control state.</param>
    public void updateControls(ref CBPDeviceControlState controlState)
    {
        BladepadUpdateControls(internalBladepad, ref controlState);
    }

    private static bool isPlatformSupported()
    {
        // Only the iPhone player runs the native plugin. Anywhere else, including the Editor,
        // calls do nothing and status reports NotConnected.
        return Application.platform == RuntimePlatform.IPhonePlayer ? true : false;
    }

    #region PInvoke

    private static IntPtr BladepadInstance()
    {
        if (isPlatformSupported ()) {
            return _BladepadInstance();
        } else {
            return IntPtr.Zero;
        }
    }

    private static void BladepadConnect(IntPtr bladepad, CBPBladepadConnectionMask mask)
    {
        if (isPlatformSupported ()) {
            _BladepadConnect (bladepad, mask);
        }
    }

    private static void BladepadUpdateControls(IntPtr bladepad, ref CBPDeviceControlState controlState)
    {
        if (isPlatformSupported ()) {
            _BladepadUpdateControls (bladepad, ref controlState);
        }
    }

    private static CBPBladepadStatus BladepadGetStatus(IntPtr bladepad)
    {
        if (isPlatformSupported ()) {
            return _BladepadGetStatus (bladepad);
        } else {
            return CBPBladepadStatus.NotConnected;
        }
    }

    private static void BladepadAddCallback(CBPBladepadCallback callback, CBPBladepadEvent e)
    {
        if (isPlatformSupported ()) {
            _BladepadAddCallback (callback, e);
        }
    }

    private static void BladepadRemoveCallback(CBPBladepadCallback callback, CBPBladepadEvent e)
    {
        if (isPlatformSupported ()) {
            _BladepadRemoveCallback (callback, e);
        }
    }

    // Native plugin's PInvoke methods
    [DllImport("__Internal")]
    private static extern IntPtr _BladepadInstance();
    [DllImport("__Internal")]
    private static extern void _BladepadConnect(IntPtr bladepad, CBPBladepadConnectionMask mask);
    [DllImport("__Internal")]
    private static extern void _BladepadUpdateControls(IntPtr bladepad, ref CBPDeviceControlState controlState);
    [DllImport("__Internal")]
    private static extern void _BladepadAddCallback(CBPBladepadCallback callback, CBPBladepadEvent e);
    [DllImport("__Internal")]
    private static extern void _BladepadRemoveCallback(CBPBladepadCallback callback, CBPBladepadEvent e);
    [DllImport("__Internal")]
    private static extern CBPBladepadStatus _BladepadGetStatus(IntPtr bladepad);
    #endregion
}
