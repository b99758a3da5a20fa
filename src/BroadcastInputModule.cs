using UnityEngine.EventSystems;

/// <summary>
/// The <see cref="BroadcastInputModule"/> class.
/// Basic input module that receives all VR pointer events.
/// All derived classes can use them inside of Update routine. 
/// </summary>
/// <typeparam name="TEventType"></typeparam>
public abstract class BroadcastInputModule<TEventType> : BaseInputModule
    where TEventType : IEventSystemHandler
{
    protected override void Awake()
    {
        base.OnEnable();
        // Registered in Awake and unregistered only on OnDestroy, so a disabled module stays
        // registered.
        BroadcastReceivers.RegisterBroadcastReceiver<TEventType>(gameObject);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        BroadcastReceivers.UnregisterBroadcastReceiver<TEventType>(gameObject);
    }
}
