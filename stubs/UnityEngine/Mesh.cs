// Stand-in for the Unity engine: mesh data (vertices, normals, uvs, colours, triangles), kept as given.
namespace UnityEngine
{
	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Vector2[] uv2 = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];

		public int vertexCount => vertices != null ? vertices.Length : 0;
	}
}
