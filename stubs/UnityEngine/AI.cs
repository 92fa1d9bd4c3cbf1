// Stand-in for Unity's UnityEngine.AI NavMesh: the scene's baked mesh is the triangles play/ hands to Bake.
namespace UnityEngine.AI {
	public struct NavMeshTriangulation {
		public Vector3[] vertices;
		public int[] indices;
	}

	public static class NavMesh {
		static NavMeshTriangulation baked;

		public static void Bake(Vector3[] vertices, int[] indices) => baked = new NavMeshTriangulation { vertices = vertices, indices = indices };

		public static NavMeshTriangulation CalculateTriangulation() => baked;
	}
}
