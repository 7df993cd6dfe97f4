// Stand-in for UnityEngine.Camera: state only, and one fixed world<->screen mapping:
// 100 pixels per world unit around the camera's x/y, screen centre (960, 540), depth = z distance.
// The camera's rotation is ignored.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float nearClipPlane = 0.3f;

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get { return Engine.AllObjects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).FirstOrDefault(c => c.enabled); }
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * 100f + 960f, (p.y - c.y) * 100f + 540f, p.z - c.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 c = transform.position;
			return new Vector3((s.x - 960f) / 100f + c.x, (s.y - 540f) / 100f + c.y, s.z + c.z);
		}
		public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0f)), Vector3.forward); }
	}
}
