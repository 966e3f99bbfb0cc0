// Stand-in for Unity's Collider and BoxCollider: the touch area NGUI's camera hits; enabled, size
// and center are plain state the host reads.
namespace UnityEngine
{
	public class Collider : Component
	{
		bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set { enabledValue = value; }
		}
	}

	public class BoxCollider : Collider
	{
		Vector3 sizeValue = Vector3.one;
		Vector3 centerValue;

		public Vector3 size
		{
			get { return sizeValue; }
			set { sizeValue = value; }
		}

		public Vector3 center
		{
			get { return centerValue; }
			set { centerValue = value; }
		}
	}
}
