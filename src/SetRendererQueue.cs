/*
 * At Start, sets the render queue of every child renderer's shared material to the serialized
 * value. The same update can also be run from the inspector context menu.
 */
using UnityEngine;

public class SetRendererQueue : MonoBehaviour
{
    [SerializeField]
    private int rendererQueue;

    void Start()
    {
        SetObjRendererQueue();
    }

    [ContextMenu("Excute")]
    public void SetObjRendererQueue()
    {
        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        for(int i = 0;i <renderers.Length;i ++)
        {
            if(renderers[i].sharedMaterial != null)
            {
                // Changing sharedMaterial affects every object that uses that material, not just
                // this one. Renderers without a shared material are skipped.
                renderers[i].sharedMaterial.renderQueue = rendererQueue;
            }
        }
    }
}
