/*
 * Merges the static meshes under meshToCombine into fewer meshes, grouped by shared material.
 * CombineTransform sorts every enabled MeshFilter by material into GameObjectInstance buckets kept
 * below 65535 vertices, making an empty child of the root for each bucket. Combine then bakes each
 * bucket into that child and destroys the source renderers and filters. It runs once in Start and
 * can also be run from the component's context menu, which logs the elapsed milliseconds.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 合并地表
/// </summary>

public class GameObjectInstance
{
    public GameObject obj;
    /// <summary>
    /// Running vertex total of childMesh, kept below 65535 by CombineTransform.
    /// </summary>
    public int verticesCount;
    public List<MeshFilter> childMesh;
}

public class CombineStaticMesh : MonoBehaviour
{
    public Transform meshToCombine = null;

    /// <summary>
    /// Per material, the buckets in creation order; only the last one still takes meshes. Cleared
    /// at the start of each CombineTransform.
    /// </summary>
    Dictionary<Material, List<GameObjectInstance>> materialDict = new Dictionary<Material, List<GameObjectInstance>>();

    public void Start()
    {

        CombineTransform(meshToCombine);
    }

    [ContextMenu("CombineTransform")]
    public void Combine()
    {
        System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
        sw.Start();
        CombineTransform(meshToCombine);
        sw.Stop();
        Debug.Log("-runTime---" + sw.ElapsedMilliseconds);
    }

    /// <summary>
    /// Parents the bucket object to the root with an identity local transform and copies render,
    /// shadow, probe and lightmap-index settings from the first renderer seen for that material.
    /// </summary>
    private void InitNewGameObject(GameObject materriaObj, Transform trans, Renderer curRenderer)
    {
      
        materriaObj.transform.parent = trans;
        materriaObj.transform.localScale = Vector3.one;
        materriaObj.transform.localRotation = Quaternion.identity;
        materriaObj.transform.localPosition = Vector3.zero;
        materriaObj.layer = curRenderer.gameObject.layer;
        
        MeshRenderer meshRenderer = materriaObj.gameObject.AddComponent<MeshRenderer>();
        meshRenderer.material = curRenderer.sharedMaterial;
        meshRenderer.enabled = true;
        meshRenderer.shadowCastingMode = curRenderer.shadowCastingMode;
        meshRenderer.receiveShadows = curRenderer.receiveShadows;
        meshRenderer.useLightProbes = curRenderer.useLightProbes;
        meshRenderer.reflectionProbeUsage = curRenderer.reflectionProbeUsage;
        meshRenderer.lightmapIndex = curRenderer.lightmapIndex;
        // Identity scale and offset here; each source renderer's own lightmapScaleOffset goes with
        // its MeshInstance in Combine.
        meshRenderer.lightmapScaleOffset = new Vector4(1, 1, 0, 0);
        materriaObj.name = "combineGameObj";
    }

    public void CombineTransform(Transform trans)
    {
        materialDict.Clear();
        // Collected before any bucket object exists, and bucket objects get their MeshFilter only
        // in Combine, so they are never picked up here.
        MeshFilter[] filters = trans.GetComponentsInChildren<MeshFilter>();
        for (int i = 0; i < filters.Length; ++i)
        {
            MeshFilter curFilter = filters[i];
            Renderer curRenderer = filters[i].GetComponent<Renderer>();
            // Disabled renderers and filters with no mesh or no material are skipped and left as
            // they are.
            if (curRenderer != null && curRenderer.enabled && curFilter.sharedMesh != null && curRenderer.sharedMaterial != null)
            {
                List<GameObjectInstance> combines;
                if (!materialDict.TryGetValue(curRenderer.sharedMaterial, out combines))
                {
                    combines = new List<GameObjectInstance>();

                    GameObject materriaObj = new GameObject();
                    InitNewGameObject(materriaObj, trans, curRenderer);
                    GameObjectInstance gameObjectInstance = new GameObjectInstance();
                    gameObjectInstance.obj = materriaObj;
                    gameObjectInstance.verticesCount = 0;
                    gameObjectInstance.childMesh = new List<MeshFilter>();
                    combines.Add(gameObjectInstance);
                    materialDict.Add(curRenderer.sharedMaterial, combines);
                }
                GameObjectInstance curGameObject = combines[combines.Count - 1];
                // The strict < keeps a bucket at no more than 65534 vertices, within 16-bit
                // indices; e.g. 40000 + 30000 = 70000 fails, so the 30000-vertex mesh starts a new
                // bucket.
                if (curGameObject.verticesCount + curFilter.sharedMesh.vertexCount < 65535)
                {
                    curGameObject.childMesh.Add(curFilter);
                    curGameObject.verticesCount += curFilter.sharedMesh.vertexCount;
                }
                else
                {
                    GameObject materriaObj = new GameObject();
                    InitNewGameObject(materriaObj, trans, curRenderer);

                    GameObjectInstance gameObjectInstance = new GameObjectInstance();
                    gameObjectInstance.obj = materriaObj;
                    gameObjectInstance.verticesCount = 0;
                    gameObjectInstance.childMesh = new List<MeshFilter>();
                    combines.Add(gameObjectInstance);
                    gameObjectInstance.verticesCount += curFilter.sharedMesh.vertexCount;
                    gameObjectInstance.childMesh.Add(curFilter);
                }
            }
        }
        int materiCount = 0;
        foreach (KeyValuePair<Material, List<GameObjectInstance>> de in materialDict)
        {
            for (int j = 0; j < de.Value.Count; j++)
            {
                Combine(de.Value[j]);
                ++materiCount;
            }
        }
    }

    

    public void Combine(GameObjectInstance gameObjectInstance)
    {

        // Source vertices are moved into the bucket object's local space: the target's
        // world-to-local matrix times each source's local-to-world matrix.
        Matrix4x4 myTransform = gameObjectInstance.obj.transform.worldToLocalMatrix;
        List<MeshCombineUtility.MeshInstance> combines = new List<MeshCombineUtility.MeshInstance>();
        for (int i = 0; i < gameObjectInstance.childMesh.Count; i++)
        {
            MeshFilter oldFilter = gameObjectInstance.childMesh[i];
            Renderer curRenderer = oldFilter.GetComponent<Renderer>();
            MeshCombineUtility.MeshInstance combine = new MeshCombineUtility.MeshInstance();

            combine.mesh = oldFilter.sharedMesh;
            combine.lightmapScaleOffset = curRenderer.lightmapScaleOffset;

            if (curRenderer != null && curRenderer.enabled && combine.mesh != null)
            {
                combine.transform = myTransform * oldFilter.transform.localToWorldMatrix;

                if (combines != null)
                {
                    combines.Add(combine);
                }

                // DestroyImmediate also works from the edit-mode context menu; the source objects
                // stay, stripped of renderer and filter.
                DestroyImmediate(curRenderer);
                DestroyImmediate(oldFilter);
            }
        }

   
        // A new bucket object has no MeshFilter yet, so one is added before the combined mesh is
        // assigned.
        if (gameObjectInstance.obj.GetComponent<MeshFilter>() == null)
        {
            gameObjectInstance.obj.AddComponent<MeshFilter>();
        }
        MeshFilter filter = gameObjectInstance.obj.GetComponent<MeshFilter>();
        filter.sharedMesh = MeshCombineUtility.Combine(combines);
    }
}
