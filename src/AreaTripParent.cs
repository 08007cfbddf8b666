using UnityEngine;

/// <summary>
/// Base of the battle map's areas (ice layer, magma): a trigger collider that reports what enters
/// and leaves it, and the engine's calls passed on to the areas.
/// </summary>
public abstract class AreaTripParent : MonoBehaviour
{
    void Start()
    {
        OnStart();
    }

    void Update()
    {
        OnUpdate();
    }

    void OnTriggerEnter(Collider other)
    {
        OnTriggerEnterArea(other);
        OnEnterArea(other);
    }

    void OnTriggerExit(Collider other)
    {
        OnExitArea(other);
    }

    void OnDestroy()
    {
        OnBeforeDestroy();
    }

    protected virtual void OnStart() { }
    protected virtual void OnUpdate() { }
    protected virtual void OnTriggerEnterArea(Collider other) { }
    protected virtual void OnEnterArea(Collider other) { }
    protected virtual void OnExitArea(Collider other) { }
    protected virtual void OnBeforeDestroy() { }
}
