// Stand-in for the Vectrosity line plug-in: VectorLine makes its vectorObject, a GameObject of the
// line's name that keeps the points; drawing and the camera are the renderer's and are not done.
using UnityEngine;

public enum Visibility { Dynamic = 0, Static = 1, Always = 2, None = 3 }
public enum Brightness { Fog = 0, None = 1 }

/// <summary>The points a line's object keeps.</summary>
public class LinePoints : MonoBehaviour
{
	public Vector3[] points;
}

public class VectorLine
{
	public GameObject vectorObject;

	public VectorLine(string name, Vector3[] points, Material material, float width)
	{
		vectorObject = new GameObject(name);
		vectorObject.AddComponent<LinePoints>().points = points;
	}

	public static void UpdateCameraInfo() { }
}

public static class VectorManager
{
	public static void ObjectSetup(GameObject gameObject, VectorLine line, Visibility visibility, Brightness brightness) { }
}
