/*
 * Merges several meshes into one. A counting pass sizes the shared arrays, one pass per attribute
 * writes each non-null mesh at a running vertex offset, and a final pass rebases the triangle
 * indices. Positions are moved by each instance matrix, normals by its inverse transpose, and
 * lightmap UVs by the per-instance scale and offset. A mesh's winding is flipped when its first
 * triangle faces against its normal. Null entries are skipped in every pass, so all passes agree
 * on the offsets.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeshCombineUtility
{
    /// <summary>
    /// One input: a source mesh, its lightmap scale (x, y) and offset (z, w), and the matrix that
    /// places it in the combined space.
    /// </summary>
    public struct MeshInstance
    {
        public Mesh mesh;
        public Vector4 lightmapScaleOffset;
        public Matrix4x4 transform;
    }

    public static Mesh Combine(List<MeshInstance> combines)
    {
        int allVertCount = 0;
        int allIdxCount = 0;

        for (int i = 0; i < combines.Count; i++)
        {
            if (combines[i].mesh != null)
            {
                allVertCount += combines[i].mesh.vertexCount;
                allIdxCount += combines[i].mesh.triangles.Length;
            }
        }

        Vector3[] vertices = new Vector3[allVertCount];
        Vector3[] normals = new Vector3[allVertCount];
        Vector2[] uv = new Vector2[allVertCount];
        Vector2[] uv2 = new Vector2[allVertCount];
        Color[] color = new Color[allVertCount];

        int[] triangles = new int[allIdxCount];

        int offset = 0;
        for (int i = 0; i < combines.Count; i++)
        {
            MeshInstance mi = combines[i];
            if (mi.mesh != null)
            {
                Copy(mi.mesh.vertexCount, mi.mesh.vertices, vertices, ref offset, mi.transform);
            }
        }

        offset = 0;
        for (int i = 0; i < combines.Count; i++)
        {
            MeshInstance mi = combines[i];
            if (mi.mesh != null)
            {
                Matrix4x4 inverseTransform = mi.transform;
                // Normals use the inverse transpose so they stay perpendicular to the surface
                // under non-uniform scale. CopyNormal then renormalizes them.
                inverseTransform = inverseTransform.inverse.transpose;
                CopyNormal(mi.mesh.vertexCount, mi.mesh.normals, normals, ref offset, inverseTransform);
            }
        }

        offset = 0;
        for (int i = 0; i < combines.Count; i++)
        {
            MeshInstance mi = combines[i];
            if (mi.mesh != null)
            {
                Copy(mi.mesh.vertexCount, mi.mesh.uv, uv, ref offset);
            }
        }

        offset = 0;
        for (int i = 0; i < combines.Count; i++)
        {
            MeshInstance mi = combines[i];
            if (mi.mesh != null)
            {
                Vector2 v;

                Vector4 uvscale = mi.lightmapScaleOffset;
                Vector2 uvscaleXY = new Vector2(uvscale.x, uvscale.y);
                Vector2 uvscaleZW = new Vector2(uvscale.z, uvscale.w);
                Vector2[] uv2src = mi.mesh.uv2;
                for (int uv2i = 0; uv2i < uv2src.Length; uv2i++)
                {
                    v.x = uvscaleXY.x * uv2src[uv2i].x;
                    v.y = uvscaleXY.y * uv2src[uv2i].y;
                    // The lightmap remap is uv2 * (x, y) + (z, w). For example, with (0.5, 0.5,
                    // 0.25, 0) the coordinate (0.2, 0.4) becomes (0.35, 0.2).
                    uv2src[uv2i] = uvscaleZW + v;
                }

                Copy(mi.mesh.vertexCount, uv2src, uv2, ref offset);
            }
        }

        offset = 0;
        for (int i = 0; i < combines.Count; i++)
        {
            MeshInstance mi = combines[i];
            if (mi.mesh != null)
            {
                CopyColors(mi.mesh.vertexCount, mi.mesh.colors, color, ref offset);
            }
        }

        int idxOff = 0;
        int vertOff = 0;
        for (int i = 0; i < combines.Count; i++)
        {
            MeshInstance mi = combines[i];
            if (mi.mesh != null)
            {
                int[] meshtries = mi.mesh.triangles;
                bool WindOrder = false;

                // Every non-null mesh needs at least one triangle, because the first three indices
                // are read. The check uses positions and normals that are already transformed and
                // placed at the combined offset. A negative dot means the face points away from
                // its vertex normal, as happens under a mirroring matrix.
                int startidx = meshtries[0] + vertOff;
                int otheridx1 = meshtries[1] + vertOff;
                int otheridx2 = meshtries[2] + vertOff;

                Vector3 v1 = vertices[startidx];
                Vector3 v2 = vertices[otheridx1];
                Vector3 v3 = vertices[otheridx2];
                Vector3 a1 = Vector3.Cross(v2 - v1, v3 - v1);
                Vector3 n1 = normals[startidx];
                float IsFaceUp = Vector3.Dot(a1, n1);
                if (IsFaceUp < 0)
                {
                    WindOrder = true;
                }

                if (WindOrder)
                {
                    if (meshtries.Length % 3 != 0)
                    {
                        Debug.LogError("----length error----");
                    }

                    for (int cur_index = 0; cur_index < meshtries.Length; cur_index += 3)
                    {
                        // Swapping the second and third index of each triple reverses that
                        // triangle's winding.
                        int swap_value = meshtries[cur_index + 1];
                        meshtries[cur_index + 1] = meshtries[cur_index + 2];
                        meshtries[cur_index + 2] = swap_value;
                    }
                }

                for (int t = 0; t < meshtries.Length; t++)
                {
                    // Indices are shifted past the vertices of earlier meshes. For example, if the
                    // first mesh has 24 vertices, index 0 of the second mesh becomes 24.
                    triangles[t + idxOff] = meshtries[t] + vertOff;
                }
                idxOff += meshtries.Length;
                vertOff += mi.mesh.vertexCount;
            }
        }

        Mesh mesh = new Mesh();
        mesh.name = "Combined Mesh";
        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.colors = color;
        mesh.uv = uv;
        mesh.uv2 = uv2;
        mesh.triangles = triangles;

        return mesh;
    }

    /// <summary>
    /// Advances offset by vertexcount rather than src.Length. A mesh whose attribute array is empty
    /// or short still fills its full block, with default values left there, and later meshes stay
    /// aligned.
    /// </summary>
    static void Copy(int vertexcount, Vector3[] src, Vector3[] dst, ref int offset, Matrix4x4 transform)
    {
        for (int i = 0; i < src.Length; i++)
        {
            dst[i + offset] = transform.MultiplyPoint(src[i]);
        }
        offset += vertexcount;
    }

    static void CopyNormal(int vertexcount, Vector3[] src, Vector3[] dst, ref int offset, Matrix4x4 transform)
    {
        for (int i = 0; i < src.Length; i++)
        {
            // MultiplyVector ignores translation, and normalized restores unit length after
            // scaling.
            dst[i + offset] = transform.MultiplyVector(src[i]).normalized;
        }
        offset += vertexcount;
    }

    static void Copy(int vertexcount, Vector2[] src, Vector2[] dst, ref int offset)
    {
        for (int i = 0; i < src.Length; i++)
        {
            dst[i + offset] = src[i];
        }
        offset += vertexcount;
    }

    static void CopyColors(int vertexcount, Color[] src, Color[] dst, ref int offset)
    {
        for (int i = 0; i < src.Length; i++)
        {
            dst[i + offset] = src[i];
        }
        offset += vertexcount;
    }
}
